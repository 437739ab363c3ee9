// Stand-in for Xamarin.Forms' Android Application.Properties store: the properties are written with
// the DataContractSerializer, so each value keeps its type, to properties.xml in the app data folder
// (Context.FilesDir: APP_DATA_DIR, by default a folder under the system temp folder). Both methods
// finish before they return: Application.Properties blocks on the read.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessDeserializer : IDeserializer
    {
        private const string FILE_NAME = "properties.xml";
        private static readonly object _lock = new object();
        private static readonly DataContractSerializer _serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            lock (_lock)
            {
                var path = GetPath();
                if (!File.Exists(path))
                {
                    return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
                }

                using (var stream = File.OpenRead(path))
                {
                    return Task.FromResult<IDictionary<string, object>>((Dictionary<string, object>)_serializer.ReadObject(stream));
                }
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (_lock)
            {
                var path = GetPath();
                var temporaryPath = path + ".tmp";
                using (var stream = File.Create(temporaryPath))
                {
                    _serializer.WriteObject(stream, new Dictionary<string, object>(properties));
                }

                File.Move(temporaryPath, path, true);
            }

            return Task.CompletedTask;
        }

        private static string GetPath()
        {
            return Path.Combine(global::Android.App.Application.Context.FilesDir.AbsolutePath, FILE_NAME);
        }
    }
}
