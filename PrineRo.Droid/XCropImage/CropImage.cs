using System;
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;

namespace PrineRo.Droid.XCropImage
{
    // Crop screen for a picked image ("image-path"); headless it keeps the whole image and reports it through MediaCroped.
    [Activity(Name = "com.pellaren.dnsbupi.CropImage", Label = "CropImage")]
    public class CropImage : Activity
    {
        public static event EventHandler<XViewEventArgs> MediaCroped;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var path = Intent.GetStringExtra("image-path");
            Bitmap bitmap = path == null ? null : BitmapFactory.DecodeFile(path);
            MediaCroped?.Invoke(this, new XViewEventArgs(bitmap));
            Finish();
        }
    }

    public class XViewEventArgs : EventArgs
    {
        public XViewEventArgs(object castObject) { CastObject = castObject; }
        public object CastObject { get; }
    }

    public static class BitmapExtensions
    {
        public static byte[] BitmapToBytes(this Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return stream.ToArray();
            }
        }
    }
}
