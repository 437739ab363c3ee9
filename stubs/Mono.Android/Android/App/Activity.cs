// Stand-in for Mono.Android's Activity. No system starts it here: a host creates the activity and
// drives its lifecycle through the Perform* methods, each of which runs the matching On* method on
// the main thread and waits for it, as the system does on a device.
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        public Activity()
        {
            Intent = new Intent();
            Window = new Window();
        }

        public Intent Intent { get; set; }

        public Window Window { get; }

        public bool IsFinishing { get; private set; }

        public void Finish()
        {
            IsFinishing = true;
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void PerformCreate(Bundle savedInstanceState)
        {
            MainThread.Invoke(() => OnCreate(savedInstanceState));
        }

        public void PerformStart()
        {
            MainThread.Invoke(OnStart);
        }

        public void PerformResume()
        {
            MainThread.Invoke(OnResume);
        }

        public void PerformPause()
        {
            MainThread.Invoke(OnPause);
        }

        public void PerformStop()
        {
            MainThread.Invoke(OnStop);
        }

        public void PerformNewIntent(Intent intent)
        {
            MainThread.Invoke(() => OnNewIntent(intent));
        }

        public void PerformBackPressed()
        {
            MainThread.Invoke(OnBackPressed);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }
    }
}
