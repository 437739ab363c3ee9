/*
 * Keeps every key in one JSON file and rewrites the whole file on each change. Each value is
 * serialized to its own JSON string, so the file is a map of key to string, and reads deserialize
 * that string into the type asked for. Every call reloads the file under one static lock, so
 * static and interface callers on any thread see each other's writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Newtonsoft.Json;
using UI.Common.Wrappers;
using UI.Droid.DeviceSpecific;

[assembly: Xamarin.Forms.Dependency(typeof(PersistentStorage))]
namespace UI.Droid.DeviceSpecific
{
    /// <summary>
    /// Key/value store in the app's data folder: each value is kept as JSON under its key, in the
    /// order the keys were first saved. The static members serve the activity and the push services;
    /// the shared code reaches the same store through IPersistentStorage.
    /// </summary>
    public sealed class PersistentStorage : IPersistentStorage
    {
        private const string FILE_NAME = "PersistentStorage.json";
        /// <summary>
        /// Guards each load, change and store together. Without it, two saves could both load the
        /// old map, and the later store would drop the other's key.
        /// </summary>
        private static readonly object _lock = new object();

        public static bool DoesContainData(string key)
        {
            lock (_lock)
            {
                return Load(Android.App.Application.Context).ContainsKey(key);
            }
        }

        public static T GetData<T>(string key) where T : class
        {
            lock (_lock)
            {
                // A missing key gives null, and so does a value saved as null; only
                // DoesContainData tells the two apart.
                return Load(Android.App.Application.Context).TryGetValue(key, out var value) ? JsonConvert.DeserializeObject<T>(value) : null;
            }
        }

        public static void SaveData(string key, object data, Context context)
        {
            lock (_lock)
            {
                var values = Load(context);
                values[key] = JsonConvert.SerializeObject(data);
                Store(context, values);
            }
        }

        IEnumerable<T> IPersistentStorage.GetPrefixedData<T>(string keyPrefix)
        {
            lock (_lock)
            {
                // The prefix match is ordinal, so "game." finds "game.1" but not "Game.1". ToList
                // deserializes every match before returning, so a bad value throws here, not while
                // the caller iterates.
                return Load(Android.App.Application.Context)
                    .Where(pair => pair.Key.StartsWith(keyPrefix, StringComparison.Ordinal))
                    .Select(pair => JsonConvert.DeserializeObject<T>(pair.Value))
                    .ToList();
            }
        }

        bool IPersistentStorage.DoesContainData(string key)
        {
            return DoesContainData(key);
        }

        T IPersistentStorage.GetData<T>(string key)
        {
            return GetData<T>(key);
        }

        void IPersistentStorage.RemoveData(string key)
        {
            lock (_lock)
            {
                var values = Load(Android.App.Application.Context);
                // The file is rewritten only when the key existed, so removing an absent key
                // touches nothing.
                if (values.Remove(key))
                {
                    Store(Android.App.Application.Context, values);
                }
            }
        }

        void IPersistentStorage.SaveData(string key, object data)
        {
            SaveData(key, data, Android.App.Application.Context);
        }

        private static OrderedDictionary<string, string> Load(Context context)
        {
            var path = GetPath(context);
            if (!File.Exists(path))
            {
                // No file yet means an empty store; the first save creates the file.
                return new OrderedDictionary<string, string>();
            }

            return JsonConvert.DeserializeObject<OrderedDictionary<string, string>>(File.ReadAllText(path));
        }

        private static void Store(Context context, OrderedDictionary<string, string> values)
        {
            var path = GetPath(context);
            // Written to a side file first and then moved over the old one, so a write cut short
            // leaves the previous file intact.
            File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(values));
            File.Move(path + ".tmp", path, true);
        }

        private static string GetPath(Context context)
        {
            return Path.Combine(context.FilesDir.AbsolutePath, FILE_NAME);
        }
    }
}
