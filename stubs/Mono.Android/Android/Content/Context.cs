// Stand-in for Mono.Android's Context. FilesDir is the app's private data folder: the folder named by
// the environment variable APP_DATA_DIR, by default one under the system temp folder.
using System;
using System.IO;

namespace Android.Content
{
    public abstract class Context
    {
        public Java.IO.File FilesDir
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("APP_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "Cyretix");
                }

                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }
}
