using System;
using System.IO;
using System.Threading.Tasks;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using PrineRo.Interface;

namespace PrineRo.Droid.DependencyService
{
    // QR sheet as PDF (logo, last saved QR image, VPA, name, footer) and QR images saved to the phone's Pictures folder.
    public class PDFGenerationImpl : IPDFGeneration
    {
        static string lastQrImage;
        static string Documents => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        public Task<string> SaveQRAsImage(string url)
        {
            lastQrImage = string.IsNullOrEmpty(url) ? "" : FileUtility.WriteQrPng(url, Directory.CreateDirectory(Path.Combine(Documents, "QRCodes")).FullName);
            return Task.FromResult(lastQrImage);
        }

        public Task<string> SaveQRAsImageNew(string url)
        {
            lastQrImage = string.IsNullOrEmpty(url) ? "" : FileUtility.WriteQrPng(url, Directory.CreateDirectory(Path.Combine(Documents, "Pictures")).FullName);
            return Task.FromResult(lastQrImage);
        }

        public void ShareQRAsImageNew(string url)
        {
            new ShareUtility().Share("QR code", "", url);
        }

        public void GeneratePDF(Stream str, Stream strnew, string virtualId, string virtualName)
        {
            var path = Path.Combine(Documents, "QRCODE" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf");
            using (var file = new FileStream(path, FileMode.Create))
            {
                var doc = new Document(new PdfDocument(new PdfWriter(file)));
                AddImage(doc, str, 150f);
                doc.Add(new Paragraph("Scan QR Code below with your PSP App").SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK));
                if (!string.IsNullOrEmpty(lastQrImage) && File.Exists(lastQrImage))
                    AddImage(doc, new MemoryStream(File.ReadAllBytes(lastQrImage)), 300f);
                doc.Add(new Paragraph(virtualId ?? "").SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK));
                doc.Add(new Paragraph(virtualName ?? "").SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).SetFontColor(ColorConstants.BLACK));
                AddImage(doc, strnew, 150f);
                doc.Close();
            }
        }

        static void AddImage(Document doc, Stream stream, float size)
        {
            if (stream == null)
                return;
            if (stream.CanSeek)
                stream.Position = 0;
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            if (bytes.Length == 0)
                return;
            var image = new Image(ImageDataFactory.Create(bytes.ToArray())).SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.CENTER);
            image.SetHeight(size);
            image.SetWidth(size);
            doc.Add(image);
        }
    }
}
