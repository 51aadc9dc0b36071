/*
 * Decodes an image file into a downsampled bitmap, rotates and scales it according to its EXIF
 * orientation tag, and returns the result as a Base64 string of PNG bytes. It reads only the image
 * bounds first to choose a sample size, then decodes the pixels, then applies a rotation matrix,
 * and finally encodes the bitmap.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Provider;
using PrineRo.Droid.Dependency;
using PrineRo.Interface;
using Xamarin.Forms;

namespace PrineRo.Droid.Dependency
{
    class CompressImage : ICompress
    {
        public string LoadAndResizeBitmap(string FilePath, int width, int height)
        {
            BitmapFactory.Options options = new BitmapFactory.Options();
            // In bounds-only mode, DecodeFile fills OutWidth and OutHeight without allocating
            // pixels, so the sample size can be chosen before the full decode.
            options.InJustDecodeBounds = true;
            BitmapFactory.DecodeFile(FilePath, options);
            var h = options.OutHeight;
            var w = options.OutWidth;
            int inSampleSize = 1;
            // The sample size is the shorter side divided by its target. For example, a 4000x3000
            // file with an 800x600 target gives 3000/600 = 5.
            if (h > height || w > width)
            {
                if(w > h)
                {
                    inSampleSize = h / height;
                }
                else
                {
                    inSampleSize = w / width;
                }
            }
            options.InSampleSize = inSampleSize;
            // Bounds-only mode must be switched off here, or the second decode returns no bitmap.
            options.InJustDecodeBounds = false;

            var bitmap = BitmapFactory.DecodeFile(FilePath, options);

            var matrix = new Matrix();
            var ei = new ExifInterface(FilePath);
            var orientation = ei.GetAttribute(ExifInterface.TagOrientation);

            //Rotate and resize bitmap according to orientation
            try
            {
                // Every branch except "1" rotates the bitmap and then stretches it to exactly
                // width by height, ignoring aspect ratio. The "1" branch keeps the decoded bitmap
                // at its sampled size.
                switch (orientation)
                {
                    case "6":
                        matrix.PreRotate(90);
                        bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
                        bitmap = Bitmap.CreateScaledBitmap(bitmap, width, height, false);
                        matrix.Dispose();
                        matrix = null;
                        break;
                    case "0":
                    case null:
                        matrix.PreRotate(0);
                        bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
                        bitmap = Bitmap.CreateScaledBitmap(bitmap, width, height, false);
                        matrix.Dispose();
                        matrix = null;
                        break;
                    case "1":
                        break;
                    case "3":
                        matrix.PreRotate(180);
                        bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
                        bitmap = Bitmap.CreateScaledBitmap(bitmap, width, height, false);
                        matrix.Dispose();
                        matrix = null;
                        break;
                    default:
                        matrix.PreRotate(270);
                        bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
                        bitmap = Bitmap.CreateScaledBitmap(bitmap, width, height, false);
                        matrix.Dispose();
                        matrix = null;
                        break;
                }
            }
            catch(Exception)
            {

            }
            // If rotation or scaling throws, whichever bitmap was last assigned is encoded
            // unchanged.
            using (MemoryStream memory = new MemoryStream())
            {
                // PNG is lossless, so the quality value of 100 does not change the output.
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, memory);
                return System.Convert.ToBase64String(memory.ToArray());
            }

        }
    }
}
