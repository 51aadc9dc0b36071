/*
 * Reads QR text from an image file. The file is decoded to an Android bitmap, flattened into an
 * RGB byte array and wrapped as a ZXing luminance source. That source is binarized with a hybrid
 * binarizer and passed to the QR reader. Any failure returns an empty string, including an
 * unreadable file, an image with no code, or a reader error.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using PrineRo.Droid.Dependency;
using PrineRo.Interface;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace PrineRo.Droid.Dependency
{
    public class DependecyPickFromGallery : IQRFromGallery
    {
        public string GetQRData(string path)
        {
            string QRData = "";
            try
            {
                
                // BitmapFactory returns null for a file it cannot decode, so the next line throws
                // and the catch leaves QRData as "".
                Bitmap bitmap = BitmapFactory.DecodeFile(path);

                var imgHight = bitmap.Height;
                var imgWidth = bitmap.Width;

                var rgb = GetRgbBytes(bitmap);
                LuminanceSource source = new RGBLuminanceSource(rgb,imgWidth,imgHight);

                BinaryBitmap bitmapc = new BinaryBitmap(new HybridBinarizer(source));
                QRCodeReader read = new QRCodeReader();
                Result result = read.decode(bitmapc);

                    QRData = result.Text;
               
            }
            catch(Exception)
            {

            }
            return QRData;
        }

        /// <summary>
        /// Emits three bytes per pixel in row-major order (R, G, B) and drops alpha, so a 2x3 image
        /// gives 18 bytes. GetPixel takes column then row, which is why j comes before i.
        /// </summary>
        private byte[] GetRgbBytes(Bitmap image) 
        {
            var result = new List<byte>();
            for (var i = 0; i < image.Height; i++)
            {
                for (var j = 0; j < image.Width; j++)
                {
                    var pixel = new Color(image.GetPixel(j, i));
                    result.AddRange(new[] { pixel.R, pixel.G, pixel.B });
                }
            }
            return result.ToArray();
        }

  
    }
}
