/*
 * Keeps values as JSON strings in Application.Current.Properties under a key. LoadOrDefault
 * returns the default only when the key is absent; otherwise it deserializes the stored string.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace UI.Common.Wrappers
{
    public class HardCacheWrapper : IHardCacheWrapper
    {
        public T LoadOrDefault<T>(string key, T defaultValue)
        {
            if (!Application.Current.Properties.ContainsKey(key))
            {
                return defaultValue;
            }
            return JsonConvert.DeserializeObject<T>(Application.Current.Properties[key] as string);
        }

        public void Save(string key, object data)
        {
            var target = JsonConvert.SerializeObject(data);
            // Updates only the in-memory dictionary; it does not call SavePropertiesAsync.
            Application.Current.Properties[key] = target;
        }
    }
}
