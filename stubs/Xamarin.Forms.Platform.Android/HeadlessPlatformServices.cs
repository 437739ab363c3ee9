// Stand-in for Xamarin.Forms' Android platform services, headless: main-thread work and timers go to
// the main-thread stand-in (Android.OS.MainThread), and a URI the app asks the device to open is only
// recorded (OpenedUris) for a host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class HeadlessPlatformServices : IPlatformServices
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private static readonly List<Uri> _openedUris = new List<Uri>();

        public static IReadOnlyList<Uri> OpenedUris
        {
            get
            {
                lock (_openedUris)
                {
                    return _openedUris.ToArray();
                }
            }
        }

        /// <summary>
        /// The activity last passed to Forms.Init; QuitApplication finishes it.
        /// </summary>
        internal static global::Android.App.Activity Activity { get; set; }

        public bool IsInvokeRequired
        {
            get { return !MainThread.IsCurrentThread; }
        }

        public OSAppTheme RequestedTheme
        {
            // Always Light here, while Xamarin.Forms on Android reports Dark when the device is in
            // night mode.
            get { return OSAppTheme.Light; }
        }

        public string RuntimePlatform
        {
            get { return Device.Android; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            MainThread.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new HeadlessTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Body:
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Title:
                    return 24;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return _httpClient.GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new HeadlessIsolatedStorage();
        }

        public void OpenUriAction(Uri uri)
        {
            lock (_openedUris)
            {
                _openedUris.Add(uri);
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            MainThread.StartTimer(interval, callback);
        }

        public void QuitApplication()
        {
            Activity?.Finish();
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Nothing is drawn, so an element is as large as it asks to be.
            return new SizeRequest(new Size(Math.Max(0, view.WidthRequest), Math.Max(0, view.HeightRequest)));
        }
    }
}
