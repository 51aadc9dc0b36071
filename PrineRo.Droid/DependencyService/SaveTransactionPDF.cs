/*
 * Writes a transaction receipt PDF with iText into the app's Personal folder. The receipt has the
 * app logo at 80 by 80 points, two blank spacer lines, and a two-column table of labels and values
 * from an UpiTransactionHistory. GeneratePDF returns the bare file name, or null if any step
 * throws. OpenPdf resolves that name against the same folder and starts a viewer through a
 * FileProvider content URI.
 */
using System;
using System.IO;
using System.Web;
using Acr.UserDialogs;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using PrineRo.Droid.DependencyService;
using Xamarin.Forms;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using Image = iText.Layout.Element.Image;
using Cell = iText.Layout.Element.Cell;
using PrineRo.Interface;
using PrineRo;
using PrineRo.Model.PublicService.Response;
using Android.Print;
using iText.Kernel.Font;
using System.Collections.Generic;

namespace PrineRo.Droid.DependencyService
{
    public class SaveTransactionPDF : ITransactionPDF
    {
        string sdCardPathforPDF;
        String filePath;
        /// <summary>
        /// Output stream of the latest GeneratePDF call; each call replaces it.
        /// </summary>
        FileStream stream;
        Java.IO.FileOutputStream outfile;

        /// <summary>
        /// Name of the last receipt file, without its folder.
        /// </summary>
        string Pdfnamepath = "";

        public SaveTransactionPDF()
        {
        }
      
        public string GeneratePDF(UpiTransactionHistory Data, Stream str)
        {
            try
            {
                // Slashes from the timestamp are replaced because they would act as folder
                // separators; the rest follows the device culture's DateTime format.
                String pdfname = "SYRIVIK"+ DateTime.Now.ToString();
                pdfname = pdfname.Replace("/", " ");
                Pdfnamepath = pdfname+".pdf";
                // The default timestamp has no fractional seconds, so two receipts made in the
                // same second get the same name, and FileMode.Create overwrites the first.
                stream = new FileStream(System.IO.Path.Combine(System.Environment.GetFolderPath(
                     System.Environment.SpecialFolder.Personal), pdfname + ".pdf"), FileMode.Create);
                PdfWriter pw = new PdfWriter(stream);
                PdfDocument pdfDoc = new PdfDocument(pw);
                Document doc = new Document(pdfDoc);

                Bitmap bitmap = BitmapFactory.DecodeResource(Xamarin.Forms.Forms.Context.Resources, PrineRo.Droid.Resource.Drawable.applogo);
                byte[] imgdata;
                using (var mmstream = new MemoryStream())
                {
                    bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, mmstream);
                    imgdata = mmstream.ToArray();
                }
                // ScaleAbsolute fixes the logo at 80 by 80 points regardless of its aspect ratio.
                Image img = new Image(ImageDataFactory.Create(imgdata)).SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER).ScaleAbsolute(80, 80);
                doc.Add(img);

                // Single-space paragraphs are used only as vertical spacing between the logo and
                // the table.
                Paragraph breakPara = new Paragraph(" ");
                breakPara.SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.BOTTOM).SetFontColor(ColorConstants.BLACK);
                doc.Add(breakPara);

                Paragraph breakPara1 = new Paragraph(" ");
                breakPara1.SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.BOTTOM).SetFontColor(ColorConstants.BLACK);
                doc.Add(breakPara1);
                // With two columns, cells fill left to right, so each pair of AddCell calls forms
                // one row of label then value. The eight pairs below give eight rows; adding an
                // odd number of cells would shift every later label into the value column.
                Table table = new Table(2).UseAllAvailableWidth();
                // This first Cell is replaced before use; each row is built from fresh Cell
                // objects.
                Cell cell = new Cell();
                cell = new Cell().Add(new Paragraph("From")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.PayerAddress)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("To")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.PayeeAddress)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("Amount")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.Amount)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("Transaction Date")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.TransactionDate)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("Remarks")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.Note)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("Transaction Status")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                // The status row shows the raw ResponseCode value, not a translated status text.
                cell = new Cell().Add(new Paragraph(Data.ResponseCode)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("Reference ID")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.ReferenceId)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph("Transaction ID")).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);
                cell = new Cell().Add(new Paragraph(Data.TransactionId)).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER);
                table.AddCell(cell);

                doc.Add(table);

                // Closing the document writes the PDF out; without it the file is incomplete.
                doc.Close();
            }
            catch (Exception e)
            {
                e.ToString();
                // Callers must check for null, which signals any failure during building.
                return null;
            }
            // Returns only the file name; OpenPdf adds the Personal folder again.
            return Pdfnamepath;
        }

        public void OpenPdf(string Pdfnamepath)
        {
            try
            {
                // Must match the folder GeneratePDF writes to, or the URI points at a different
                // file.
                var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string filePath = System.IO.Path.Combine(path, Pdfnamepath);
                Java.IO.File file = new Java.IO.File(filePath);
                // The authority is the package name plus ".fileprovider" and has to match a
                // registered FileProvider.
                Android.Net.Uri FilePathUri = AndroidX.Core.Content.FileProvider.GetUriForFile(Xamarin.Forms.Forms.Context, Xamarin.Forms.Forms.Context.ApplicationContext.PackageName + ".fileprovider", file);
                string mimeType = Xamarin.Forms.Forms.Context.ContentResolver.GetType(FilePathUri);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(FilePathUri, mimeType);
                // SetFlags replaces all flags, so the read permission grant is added after it for
                // the viewer app.
                intent.SetFlags(ActivityFlags.NoHistory | ActivityFlags.BroughtToFront);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                Xamarin.Forms.Forms.Context.StartActivity(intent);
            }
            catch (Exception e)
            {
                // Failures, including having no app that can show the file, are swallowed without
                // notice.
                e.ToString();
            }
        }

        /// <summary>
        /// Flattens pixels row by row into R, G, B bytes, dropping alpha, so a 3 by 1 bitmap gives
        /// 9 bytes. On an exception it returns the bytes collected up to that point.
        /// </summary>
        byte[] GetRgbBytes(Android.Graphics.Bitmap image)
        {
            var pixels = new System.Collections.Generic.List<byte>();
            try
            {
                for (int y = 0; y < image.Height; y++)
                {
                    for (int x = 0; x < image.Width; x++)
                    {
                        Android.Graphics.Color pixel = new Android.Graphics.Color(image.GetPixel(x, y));
                        pixels.AddRange(new[] { pixel.R, pixel.G, pixel.B });
                    }
                }

                return pixels.ToArray();
            }
            catch (Exception)
            {
                return pixels.ToArray();
            }
        }


    }
}
