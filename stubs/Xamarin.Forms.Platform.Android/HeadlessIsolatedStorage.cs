// Stand-in for Xamarin.Forms' Android isolated storage: the app's private store (UriImageSource keeps
// its image cache there) is a folder in the app data folder (Context.FilesDir).
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessIsolatedStorage : IIsolatedStorageFile
    {
        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(GetPath(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(GetPath(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(GetPath(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(GetPath(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(GetPath(path), mode, access, share));
        }

        private static string GetPath(string path)
        {
            return Path.Combine(global::Android.App.Application.Context.FilesDir.AbsolutePath, "isolated-storage", path);
        }
    }
}
