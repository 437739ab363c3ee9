// Stand-in for Mono.Android's Intent: the extras an activity is started with. Extras stays null until
// a value is put, as on a device for a plain launcher start.
using System;
using Android.OS;

namespace Android.Content
{
    public class Intent
    {
        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
        }

        public Bundle Extras { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            if (Extras == null)
            {
                Extras = new Bundle();
            }

            Extras.PutString(name, value);
            return this;
        }
    }
}
