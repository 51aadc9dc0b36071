/*
 * Builds a one-page QR flyer PDF with iText in the app's Personal folder. The page has a centered
 * logo, two caption lines, the image decoded from the file path in Data, and the text str under
 * it. The two-argument GeneratePDF returns only the file name, or an empty string on any
 * exception. The three-argument one shows a loading dialog and returns the full path; its finally
 * block always disposes the stream and hides the dialog, but exceptions reach the caller. OpenPdf
 * combines a name with the same folder and hands the file to a viewer through a FileProvider.
 */
using System;
using System.IO;
using Acr.UserDialogs;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using ZXing.Common;
using PrineRo.Droid.DependencyService;
using Xamarin.Forms;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using Image = iText.Layout.Element.Image;
using PrineRo.Interface;

namespace PrineRo.Droid.DependencyService
{
    public class SavePDF : PDFGeneration
    {
        string sdCardPathforPDF;
        String filePath;
        /// <summary>
        /// Holds the output file stream of the latest GeneratePDF call; both overloads overwrite
        /// it.
        /// </summary>
        FileStream stream;
        Java.IO.FileOutputStream outfile;

        /// <summary>
        /// File name (without folder) of the last PDF built by the two-argument overload; it is
        /// reset to empty on failure.
        /// </summary>
        string Pdfnamepath = "";

        public SavePDF()
        {
        }

        public string GeneratePDF(string Data, string str)
        {
            try
            {
                // The timestamp's slashes become spaces because a slash would be read as a folder
                // separator. Other characters of DateTime.Now.ToString() stay, so the name depends
                // on the device culture.
                String pdfname = "DNSBQRCODE" + DateTime.Now.ToString();
                pdfname = pdfname.Replace("/", " ");
                Pdfnamepath = pdfname + ".pdf";
                stream = new FileStream(System.IO.Path.Combine(System.Environment.GetFolderPath(
                     System.Environment.SpecialFolder.Personal), pdfname + ".pdf"), FileMode.Create);
                PdfWriter pw = new PdfWriter(stream);
                PdfDocument pdfDoc = new PdfDocument(pw);
                Document doc = new Document(pdfDoc);

                // For MerchantQR
                Android.Graphics.Bitmap Logobitmap = BitmapFactory.DecodeResource(Xamarin.Forms.Forms.Context.Resources, PrineRo.Droid.Resource.Drawable.Logo);
                byte[] logodata;
                using (var logostream = new MemoryStream())
                {
                    // PNG is lossless, so Android ignores the quality argument of 0 here.
                    Logobitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, logostream);
                    logodata = logostream.ToArray();
                }
                // Drawn as a fixed 150 by 150 point box whatever the logo's aspect ratio.
                Image logoimg = new Image(ImageDataFactory.Create(logodata)).SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);
                logoimg.SetHeight(150f);
                logoimg.SetWidth(150f);
                doc.Add(logoimg);

                Paragraph paymentlogoPara = new Paragraph("Payments accepted here");
                paymentlogoPara.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLUE);
                doc.Add(paymentlogoPara);

                Paragraph para = new Paragraph("Scan QR Code below with your PSP App");
                para.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK);
                doc.Add(para);

                // DecodeFile gives null for a missing or undecodable file; the following Compress
                // then throws and the catch returns an empty string.
                Android.Graphics.Bitmap scanedbimp = BitmapFactory.DecodeFile(Data);
                byte[] scandata;
                // This local stream shadows the FileStream field only inside the using block.
                using (var stream = new MemoryStream())
                {
                    scanedbimp.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                    scandata = stream.ToArray();
                }
                Image bm = new Image(ImageDataFactory.Create(scandata)).SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);
                bm.SetHeight(450f);
                bm.SetWidth(450f);
                doc.Add(bm);

                Paragraph amountPara = new Paragraph(str);
                amountPara.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK);
                doc.Add(amountPara);

                Android.Graphics.Bitmap finNxtlogobitmap = BitmapFactory.DecodeResource(Xamarin.Forms.Forms.Context.Resources, PrineRo.Droid.Resource.Drawable.Logo);
                byte[] finlogodata;
                using (var mmemstream = new MemoryStream())
                {
                    finNxtlogobitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, mmemstream);
                    finlogodata = mmemstream.ToArray();
                }

                // Closing the document writes the PDF out to the file; a file left unclosed is
                // incomplete.
                doc.Close();
            }
            catch (Exception e)
            {
                // The exception is discarded; an empty return value is the only failure signal.
                e.ToString();
                Pdfnamepath = "";
            }
            // Returns the bare name, which OpenPdf expects because it adds the Personal folder
            // itself.
            return Pdfnamepath;
        }

        public string GeneratePDF(string Data, string str, string str1)
        {
            // Shown before the try so that the finally block can always hide it.
            UserDialogs.Instance.ShowLoading("Loading Please Wait...");
            try
            {

            String pdfname = "DNSBQRCODE" + DateTime.Now.ToString();
            pdfname = pdfname.Replace("/", " ");

            stream = new FileStream(System.IO.Path.Combine(System.Environment.GetFolderPath(
                 System.Environment.SpecialFolder.Personal), pdfname + ".pdf"), FileMode.Create);
            PdfWriter pw = new PdfWriter(stream);
            PdfDocument pdfDoc = new PdfDocument(pw);
            Document doc = new Document(pdfDoc);

            // Helvetica-Bold is one of the standard PDF fonts, so no font file is needed.
            iText.Kernel.Font.PdfFont font = iText.Kernel.Font.PdfFontFactory.CreateFont("Helvetica-Bold");
            // For MerchantQR
            Android.Graphics.Bitmap Logobitmap = BitmapFactory.DecodeResource(Xamarin.Forms.Forms.Context.Resources, PrineRo.Droid.Resource.Drawable.Logo);
            byte[] logodata;
            using (var logostream = new MemoryStream())
            {
                Logobitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, logostream);
                logodata = logostream.ToArray();
            }
            // This overload draws the logo 150 wide and 100 tall, not square.
            Image logoimg = new Image(ImageDataFactory.Create(logodata));
            logoimg.SetHeight(100f);
            logoimg.SetWidth(150f);
            logoimg.SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);
            doc.Add(logoimg);

            Paragraph paymentlogoPara = new Paragraph("Payments accepted here");
            paymentlogoPara.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLUE).SetFontSize(20f).SetFont(font);
            paymentlogoPara.SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.TOP);
            doc.Add(paymentlogoPara);

            Paragraph para = new Paragraph("Scan QR Code below with your PSP App");
            para.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK).SetFontSize(20f).SetFont(font);
            para.SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.TOP);
            doc.Add(para);

            // As in the other overload, a file that cannot be decoded makes Compress throw, but
            // here the exception propagates after the finally block runs.
            Android.Graphics.Bitmap scanedbimp = BitmapFactory.DecodeFile(Data);
            byte[] scandata;
            using (var stream = new MemoryStream())
            {
                scanedbimp.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                scandata = stream.ToArray();
            }
            Image bm = new Image(ImageDataFactory.Create(scandata));
            bm.SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);
            bm.SetHeight(450f);
            bm.SetWidth(450f);
            doc.Add(bm);

            Paragraph amountPara = new Paragraph(str);
            amountPara.SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK).SetFontSize(20f).SetFont(font);
            amountPara.SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.TOP);
            doc.Add(amountPara);

            Android.Graphics.Bitmap finNxtlogobitmap = BitmapFactory.DecodeResource(Xamarin.Forms.Forms.Context.Resources, PrineRo.Droid.Resource.Drawable.Logo);
            byte[] finlogodata;
            using (var mmemstream = new MemoryStream())
            {
                finNxtlogobitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, mmemstream);
                finlogodata = mmemstream.ToArray();
            }

            doc.Close();
            // Full absolute path of the written file, taken from the FileStream.
            string Path = stream.Name;

            return Path;
            }
            finally
            {
                // Runs on success and on failure, so the loading dialog never stays on screen.
                stream?.Dispose();
                UserDialogs.Instance.HideLoading();
            }
        }

        public void OpenPdf(string Pdfnamepath)
        {
            try
            {
                // Must be the same folder GeneratePDF writes to. Path.Combine returns the second
                // argument unchanged when it is absolute, so the full path from the three-argument
                // overload also works.
                var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string filePath = System.IO.Path.Combine(path, Pdfnamepath);
                Java.IO.File file = new Java.IO.File(filePath);
                // Opening with FileMode.Open throws if the file is missing, which ends the method
                // in the catch before any viewer is started.
                var fileStream = System.IO.File.Open(filePath, FileMode.Open);
                fileStream.Flush();
                fileStream.Close();
                // The authority is the package name plus ".fileprovider"; it has to match a
                // registered FileProvider for a content URI to be produced.
                Android.Net.Uri FilePathUri = AndroidX.Core.Content.FileProvider.GetUriForFile(Xamarin.Forms.Forms.Context, Xamarin.Forms.Forms.Context.ApplicationContext.PackageName + ".fileprovider", file);
                string mimeType = Xamarin.Forms.Forms.Context.ContentResolver.GetType(FilePathUri);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(FilePathUri, mimeType);
                // SetFlags replaces all flags, so the read grant has to be added afterwards for
                // the viewer to read the content URI.
                intent.SetFlags(ActivityFlags.NoHistory | ActivityFlags.BroughtToFront);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                Xamarin.Forms.Forms.Context.StartActivity(intent);
            }
            catch (Exception e)
            {
                // Errors such as a missing file or no app able to view the type are swallowed
                // silently.
                e.ToString();
            }
        }

        /// <summary>
        /// Flattens pixels row by row into 3 bytes each (R, G, B), dropping alpha. For example, a 2
        /// by 2 bitmap gives 12 bytes. If an exception occurs, the bytes gathered so far are
        /// returned.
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
