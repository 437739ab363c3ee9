// Stand-in for Xamarin.Forms' Android Forms.Init: installs a headless platform (no views are drawn)
// so the shared Xamarin.Forms code runs: platform services on the main-thread stand-in, device info,
// system resources, the Application.Properties store in the app data folder, and the dialog hook.
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            HeadlessPlatformServices.Activity = activity as global::Android.App.Activity;
            if (IsInitialized)
            {
                return;
            }

            Device.PlatformServices = new HeadlessPlatformServices();
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResourcesProvider>();
            DependencyService.Register<IDeserializer, HeadlessDeserializer>();
            HeadlessDialogs.Install();
            IsInitialized = true;
        }
    }
}
