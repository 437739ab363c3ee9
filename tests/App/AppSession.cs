using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AndroidHost;
using Microsoft.AspNetCore.Builder;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Tests.Library;

namespace Tests.App
{
    /// <summary>
    /// Runs the app through the host stand-in, as the start command does, against the backend
    /// stand-in started in this process on a free loopback port (API_BASE_URL), with a fresh app data
    /// folder (APP_DATA_DIR) and a fingerprint sensor that is there and refuses. Run takes the host's
    /// commands; Screen is the screen after the last one. The app's state is one per process, so
    /// tests that use it join ApiCollection.
    /// </summary>
    public sealed class AppSession : IAsyncDisposable
    {
        public const string Username = "jordan.reyes@example.com";
        public const string Password = "whistle123";

        private readonly WebApplication _server;
        private Host _host;

        private AppSession(WebApplication server, string dataFolder)
        {
            _server = server;
            DataFolder = dataFolder;
        }

        public string DataFolder { get; }

        /// <summary>The backend stand-in; its state is the service ApiState.</summary>
        public WebApplication Server => _server;

        public string Screen { get; private set; }

        public static async Task<AppSession> Start()
        {
            var server = await ApiSession.StartServer();
            var dataFolder = Path.Combine(Path.GetTempPath(), "cyretix-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("APP_DATA_DIR", dataFolder);
            CrossFingerprint.Device.Availability = FingerprintAvailability.Available;
            CrossFingerprint.Device.NextAnswer = false;
            var session = new AppSession(server, dataFolder);
            session.Restart();
            return session;
        }

        /// <summary>Starts the app and signs an official in, the first seeded one unless told.</summary>
        public static async Task<AppSession> SignedIn(string username = Username, string password = Password)
        {
            var session = await Start();
            session.LogIn(username, password);
            return session;
        }

        public string Run(string command)
        {
            return Screen = _host.Run(command);
        }

        /// <summary>The number of the index-th (from 1) element on the screen whose line holds the text.</summary>
        public string Number(string text, int index = 1)
        {
            return Regex.Matches(Screen, @"\[(\d+)\][^\n]*" + Regex.Escape(text))[index - 1].Groups[1].Value;
        }

        /// <summary>Taps the first element whose line holds the text, wherever on the line it stands.</summary>
        public string Tap(string text)
        {
            return Run("tap " + Number(text));
        }

        /// <summary>Types the login and signs in, declining the fingerprint offer if it comes.</summary>
        public string LogIn(string username = Username, string password = Password)
        {
            Run("type Email " + username);
            Run("type Password " + password);
            Run("tap Sign In");
            return Screen.Contains("-- alert: Require fingerprint") ? Run("answer Maybe later") : Screen;
        }

        /// <summary>The app's process ends and the app starts again from the launcher, on the same data and backend.</summary>
        public string Restart()
        {
            _host?.Dispose();
            EndProcess();
            _host = new Host();
            return Screen = _host.Start();
        }

        /// <summary>
        /// The process ends: the messaging center's subscriptions go with it, so an earlier app
        /// instance can't answer the next one's messages (e.g. log it out).
        /// </summary>
        private static void EndProcess()
        {
            var clear = typeof(Xamarin.Forms.MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            var install = typeof(Xamarin.Forms.Platform.Android.HeadlessDialogs).GetMethod("Install", BindingFlags.NonPublic | BindingFlags.Static);
            Android.OS.MainThread.Invoke(() => {
                clear.Invoke(clear.IsStatic ? null : Xamarin.Forms.MessagingCenter.Instance, null);
                // The platform's dialog hook is installed once per process.
                install.Invoke(null, null);
            });
        }

        public async ValueTask DisposeAsync()
        {
            _host.Dispose();
            EndProcess();
            Environment.SetEnvironmentVariable("API_BASE_URL", null);
            Environment.SetEnvironmentVariable("APP_DATA_DIR", null);
            await _server.StopAsync();
            await _server.DisposeAsync();
            Directory.Delete(DataFolder, true);
        }
    }
}
