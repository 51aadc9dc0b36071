/*
 * Opens a crop screen for an image file and returns a task that completes with the cropped bitmap
 * as bytes. Each call puts a new completion source into the shared field with Interlocked.Exchange
 * and cancels any earlier one that is still pending. A handler on the static CropImage.MediaCroped
 * event then takes whichever source is current, unsubscribes itself, and sets the result from the
 * event's object.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using PrineRo.Helpers;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using PrineRo.Droid.DependencyService;
using PrineRo.Droid.XCropImage;
using Android.Graphics;
using Android.Util;

namespace PrineRo.Droid.DependencyService
{
    public class ImplementXCrossCropImage : IXCrossCropImage
    {
        /// <summary>
        /// Request counter that wraps from int.MaxValue back to 0 instead of overflowing.
        /// GetRequestId returns the value before advancing it, so the first id is 0.
        /// </summary>
        private int _requestId;
        private TaskCompletionSource<byte[]> _completionSource;

        private int GetRequestId()
        {
            var id = _requestId;
            if (_requestId == int.MaxValue)
                _requestId = 0;
            else
                _requestId++;

            return id;
        }

        public Task<byte[]> CropImageFromOriginalToBytes(string filePath)
        {
            int requestId = GetRequestId();

            // The request id is only carried as the task's AsyncState; nothing matches it against
            // the event.
            var ntcs = new TaskCompletionSource<byte[]>(requestId);
            var previous = Interlocked.Exchange(ref _completionSource, ntcs);
            if (previous != null)
            {
                previous.TrySetCanceled();
            }

            var intent = new Intent(CrossCurrentActivity.Current.Activity, typeof(CropImage));
            intent.PutExtra("image-path", filePath);
            intent.PutExtra("scale", true);

            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            EventHandler<XViewEventArgs> handler = null;

            handler = (s, e) =>
            {
                var tcs = Interlocked.Exchange(ref _completionSource, null);

                CropImage.MediaCroped -= handler;
                // If CastObject is not a Bitmap, the task completes with null instead of faulting.
                tcs?.TrySetResult((e.CastObject as Bitmap)?.BitmapToBytes());

            };

            CropImage.MediaCroped += handler;
            CrossCurrentActivity.Current.Activity.StartActivity(intent);

            return ntcs.Task;
        }
    }
}
