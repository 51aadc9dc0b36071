using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.Graphics;
using PrineRo.Interface;
using ZXing;
using ZXing.QrCode;

namespace PrineRo.Droid.DependencyService
{
    // Files the QR pages write: QR codes as PNG images in the app's QR folder, other files in the documents folder.
    public class FileUtility : IFileUtility
    {
        static string Documents => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        static string QrFolder => Directory.CreateDirectory(System.IO.Path.Combine(Documents, "QRCodes")).FullName;

        public string SaveFile(string fileName, byte[] fileStream)
        {
            var path = System.IO.Path.Combine(Documents, fileName);
            File.WriteAllBytes(path, fileStream);
            return path;
        }

        public Task<string> SaveQRAsImage(string text)
        {
            return Task.FromResult(string.IsNullOrEmpty(text) ? "" : WriteQrPng(text, QrFolder));
        }

        public void DeleteDirectory()
        {
            Directory.Delete(QrFolder, true);
        }

        // UPI signed QR: the link plus "&sign=" and a base64url SHA-256 digest of it (no bank signing key on the phone).
        public string GetSignaturewithKey(string qrData)
        {
            var digest = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(qrData)));
            return qrData + "&sign=" + digest.TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        internal static string WriteQrPng(string text, string folder)
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { Width = 300, Height = 300, Margin = 5 }
            };
            var pixelData = writer.Write(text);
            var colors = new int[pixelData.Width * pixelData.Height];
            Buffer.BlockCopy(pixelData.Pixels, 0, colors, 0, pixelData.Pixels.Length); // BGRA bytes = little-endian ARGB ints
            var bitmap = Bitmap.CreateBitmap(colors, pixelData.Width, pixelData.Height, Bitmap.Config.Argb8888);
            var path = System.IO.Path.Combine(folder, "QR" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
            using (var stream = new FileStream(path, FileMode.Create))
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            return path;
        }
    }
}
