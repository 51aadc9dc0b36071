// Stand-in for ZXing.Net.Mobile.Forms (ZXingBarcodeImageView, Android Platform.Init): the barcode is encoded with ZXing.Net and kept readable as a BitMatrix and PNG bytes.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;
using ZXing;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Xamarin.Forms.Image
    {
        public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE,
            propertyChanged: (b, o, n) => ((ZXingBarcodeImageView)b).Regenerate());
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), null,
            propertyChanged: (b, o, n) => ((ZXingBarcodeImageView)b).Regenerate());
        public static readonly BindableProperty BarcodeOptionsProperty = BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), null,
            propertyChanged: (b, o, n) => ((ZXingBarcodeImageView)b).Regenerate(), defaultValueCreator: b => new EncodingOptions());

        public BarcodeFormat BarcodeFormat { get => (BarcodeFormat)GetValue(BarcodeFormatProperty); set => SetValue(BarcodeFormatProperty, value); }
        public string BarcodeValue { get => (string)GetValue(BarcodeValueProperty); set => SetValue(BarcodeValueProperty, value); }
        public EncodingOptions BarcodeOptions { get => (EncodingOptions)GetValue(BarcodeOptionsProperty); set => SetValue(BarcodeOptionsProperty, value); }

        /// <summary>The encoded barcode for the current value, format and options (null without a value).</summary>
        public BitMatrix Matrix => string.IsNullOrEmpty(BarcodeValue) ? null : Barcodes.Encode(BarcodeValue, BarcodeFormat, BarcodeOptions);

        /// <summary>The barcode as a black-on-white PNG (what the phone would show).</summary>
        public byte[] PngBytes { get { var m = Matrix; return m == null ? null : Barcodes.ToPng(m); } }

        void Regenerate()
        {
            var png = string.IsNullOrEmpty(BarcodeValue) ? null : PngBytes;
            Source = png == null ? null : ImageSource.FromStream(() => new MemoryStream(png));
        }
    }

    /// <summary>Helpers shared with the phone: encode text, render a matrix, decode an image file.</summary>
    public static class Barcodes
    {
        public static BitMatrix Encode(string value, BarcodeFormat format, EncodingOptions options)
        {
            options = options ?? new EncodingOptions();
            return new MultiFormatWriter().encode(value, format, Math.Max(options.Width, 0), Math.Max(options.Height, 0), options.Hints);
        }

        public static byte[] ToPng(BitMatrix m)
        {
            using (var img = new Image<L8>(m.Width, m.Height))
            {
                for (int y = 0; y < m.Height; y++)
                    for (int x = 0; x < m.Width; x++) img[x, y] = new L8(m[x, y] ? (byte)0 : (byte)255);
                using (var ms = new MemoryStream()) { img.SaveAsPng(ms); return ms.ToArray(); }
            }
        }

        /// <summary>Decodes the QR code (or other barcode) in an image file; null when none is found.</summary>
        public static string Decode(string imagePath)
        {
            using (var img = SixLabors.ImageSharp.Image.Load<Rgb24>(imagePath))
            {
                var rgb = new byte[img.Width * img.Height * 3];
                img.CopyPixelDataTo(rgb);
                var source = new RGBLuminanceSource(rgb, img.Width, img.Height, RGBLuminanceSource.BitmapFormat.RGB24);
                var result = new MultiFormatReader().decode(new BinaryBitmap(new HybridBinarizer(source)),
                    new System.Collections.Generic.Dictionary<DecodeHintType, object> { { DecodeHintType.TRY_HARDER, true } });
                return result?.Text;
            }
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init() { }
    }
}
