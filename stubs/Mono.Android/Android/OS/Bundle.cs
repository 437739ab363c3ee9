// Stand-in for Mono.Android's Bundle: string values by key, read back as Java objects.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle
    {
        private readonly Dictionary<string, Java.Lang.Object> _values = new Dictionary<string, Java.Lang.Object>();

        public Java.Lang.Object Get(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }

        public void PutString(string key, string value)
        {
            _values[key] = value == null ? null : new Java.Lang.String(value);
        }
    }
}
