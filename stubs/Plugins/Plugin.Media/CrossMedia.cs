// Stand-in for Plugin.Media (CrossMedia.Current): picking or taking a photo is a "filepick" dialog the phone's user answers with an image file path; cancel -> null.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Xamarin.Forms.Headless;

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
    }

    public class PickMediaOptions { }

    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path, string albumPath = null) { Path = path; AlbumPath = albumPath; }
        public string Path { get; }
        public string AlbumPath { get; }
        public Stream GetStream() => File.OpenRead(Path);
        public void Dispose() { }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken));
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken));
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static readonly Lazy<IMedia> _current = new Lazy<IMedia>(() => new PhoneMedia());
        public static IMedia Current => _current.Value;
        public static bool IsSupported => true;

        sealed class PhoneMedia : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;

            /// <summary>Asks for a file; a relative answer is taken inside the phone's data folder. Null when cancelled or missing.</summary>
            static async Task<string> AskFile(string title, string message, CancellationToken token)
            {
                var d = Phone.ShowDialog("filepick", title, message, new[] { "Cancel" });
                using (token.Register(() => d.Answer(null)))
                {
                    var answer = (await d.Result.ConfigureAwait(false))?.Trim();
                    if (string.IsNullOrEmpty(answer) || answer == "Cancel") return null;
                    var path = System.IO.Path.GetFullPath(System.IO.Path.Combine(PhoneSettings.DataFolder, answer));
                    return File.Exists(path) ? path : null;
                }
            }

            public async Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken))
            {
                var path = await AskFile("Gallery", "Pick a photo (answer with an image file path)", token).ConfigureAwait(false);
                return path == null ? null : new MediaFile(path, path);
            }

            public async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken))
            {
                var source = await AskFile("Camera", "Take a photo (answer with an image file path)", token).ConfigureAwait(false);
                if (source == null) return null;
                var dir = System.IO.Path.Combine(PhoneSettings.DataFolder, "Pictures", options?.Directory ?? "");
                Directory.CreateDirectory(dir);
                var name = string.IsNullOrEmpty(options?.Name) ? "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg" : options.Name;
                var target = System.IO.Path.Combine(dir, name);
                File.Copy(source, target, true);
                return new MediaFile(target, options?.SaveToAlbum == true ? target : null);
            }
        }
    }
}
