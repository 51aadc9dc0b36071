using System.Threading.Tasks;
using Android.Content;
using AndroidX.Core.Content;
using PrineRo.Interface;

namespace PrineRo.Droid.DependencyService
{
    // Share sheet (ACTION_SEND chooser) for text, links and files (through the app's FileProvider).
    public class ShareUtility : IIShare
    {
        public Task Share(string text, string title = null)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, text);
            return Start(intent, title);
        }

        public Task Share(string title, string message, string filePath)
        {
            var context = Android.App.Application.Context;
            var uri = FileProvider.GetUriForFile(context, context.PackageName + ".fileprovider", new Java.IO.File(filePath));
            var intent = new Intent(Intent.ActionSend);
            intent.SetType(filePath.EndsWith(".pdf") ? "application/pdf" : "image/png");
            intent.PutExtra(Intent.ExtraSubject, title);
            intent.PutExtra(Intent.ExtraText, message);
            intent.PutExtra(Intent.ExtraStream, uri);
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            return Start(intent, title);
        }

        public Task ShareLink(string url, string message = null, string title = null)
        {
            return Share(message == null ? url : message + " " + url, title);
        }

        static Task Start(Intent intent, string title)
        {
            var chooser = Intent.CreateChooser(intent, title ?? "Share");
            chooser.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(chooser);
            return Task.CompletedTask;
        }
    }
}
