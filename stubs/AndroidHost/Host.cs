// Stand-in for the Android system and the device around the app (no device here): starts
// MainActivity and runs its lifecycle as the system does, hands the app a push token and push
// messages through the push service stand-in, delivers a notification tap as an Intent, sets what
// the fingerprint sensor answers, answers the app's dialogs, and turns touch into typed commands
// (Run), showing the shown page as text after each and the row a list scrolled to. Every UI action
// runs on the main thread, and the host waits until the app's pending work is done before it reads
// the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Firebase.Messaging;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using UI.Droid;
using Xamarin.Forms.Platform.Android;
using Keys = Library.Constants.PushNotificationKeys;
using NotificationManager = Android.App.NotificationManager;

namespace AndroidHost
{
    public sealed class Host : IDisposable
    {
        public const string Help =
            "Commands (X is an element's [number] or the start of its text):\n" +
            "  tap X | type X TEXT | toggle X | pick X VALUE (date yyyy-MM-dd, time HH:mm)\n" +
            "  menu NAME | back | answer BUTTON (of the shown alert or action sheet)\n" +
            "  finger ok|fail|none (the sensor's next answer; none = no sensor)\n" +
            "  sleep | resume | push TYPE ID TITLE MESSAGE | open-push (tap the last notification)\n" +
            "  screen | help | quit\n";

        private static readonly TimeSpan _idleTimeout = TimeSpan.FromSeconds(30);
        private readonly List<Exception> _crashes = new List<Exception>();
        private readonly List<string> _scrolledTo = new List<string>();
        private MainActivity _activity;
        private bool _isStopped;
        private int _shownUris;
        private Android.App.Notification _shownNotification;

        public Host()
        {
            _shownUris = HeadlessPlatformServices.OpenedUris.Count;
            _shownNotification = NotificationManager.LastPosted;
            MainThread.UnhandledException += OnUnhandledException;
            ShownPages.ListScrolled += OnListScrolled;
        }

        public bool HasQuit { get; private set; }

        /// <summary>Starts the app from the launcher, hands it a push token and returns the screen.</summary>
        public string Start()
        {
            // The device's locale: the app formats dates and money in it.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo("en-US");
            // The culture set above is always en-US here, whereas a real device takes the user's
            // chosen locale.
            Launch(new Intent());
            PushDelivery.DeliverToken("host-" + Guid.NewGuid().ToString("N"));
            return Show(MainThread.WaitForIdle(_idleTimeout));
        }

        /// <summary>Runs one command line and returns the screen after it (or the help).</summary>
        public string Run(string line)
        {
            var parts = line.Trim().Split(' ', 2);
            var verb = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            string message = null;
            try
            {
                switch (verb)
                {
                    case "":
                    case "screen":
                        break;
                    case "help":
                        return Help;
                    case "quit":
                        HasQuit = true;
                        return "";
                    case "tap":
                    case "toggle":
                        Touch(verb, Unquote(rest), null, false);
                        break;
                    case "menu":
                        Touch("tap", Unquote(rest), null, true);
                        break;
                    case "type":
                    case "pick":
                        var match = Regex.Match(rest, "^(\"[^\"]*\"|\\S+)\\s?(.*)$");
                        Touch(verb, Unquote(match.Groups[1].Value), match.Groups[2].Value, false);
                        break;
                    case "answer":
                        Answer(Unquote(rest));
                        break;
                    case "back":
                        Running().PerformBackPressed();
                        if (_activity.IsFinishing)
                        {
                            // On Android, a finishing activity is also destroyed after it stops;
                            // here no destroy step runs, and the activity is just dropped.
                            _activity.PerformPause();
                            _activity.PerformStop();
                            _activity = null;
                        }

                        break;
                    case "finger":
                        Finger(rest);
                        break;
                    case "sleep":
                        Running().PerformPause();
                        _activity.PerformStop();
                        _isStopped = true;
                        break;
                    case "resume":
                        Resume();
                        break;
                    case "push":
                        Push(rest);
                        break;
                    case "open-push":
                        OpenPush();
                        break;
                    default:
                        message = "unknown command " + verb + "; help lists the commands";
                        break;
                }
            }
            catch (Exception e)
            {
                message = "error: " + e.Message;
            }

            var isIdle = MainThread.WaitForIdle(_idleTimeout);
            return (message == null ? "" : message + "\n") + Show(isIdle);
        }

        /// <summary>As when the app's process ends: its dialogs go, and nothing more reaches this host.</summary>
        public void Dispose()
        {
            // Answering lets the app's awaiting code go on with false or the cancel button,
            // whereas a process that really ends runs none of it.
            foreach (var alert in HeadlessDialogs.PendingAlerts)
            {
                HeadlessDialogs.Answer(alert, false);
            }

            foreach (var sheet in HeadlessDialogs.PendingActionSheets)
            {
                HeadlessDialogs.Answer(sheet, sheet.Cancel);
            }

            MainThread.WaitForIdle(_idleTimeout);
            MainThread.UnhandledException -= OnUnhandledException;
            ShownPages.ListScrolled -= OnListScrolled;
        }

        private string Show(bool isIdle)
        {
            var text = new StringBuilder();
            if (!isIdle)
            {
                text.AppendLine("(the app is still busy)");
            }

            lock (_crashes)
            {
                _crashes.ForEach(crash => text.AppendLine("!! the app crashed: " + crash));
                _crashes.Clear();
            }

            if (_activity == null)
            {
                text.AppendLine("(the app is closed; resume starts it)");
            }
            else if (_isStopped)
            {
                text.AppendLine("(the app is in the background; resume brings it back)");
            }
            else
            {
                try
                {
                    // List rows shown for the first time appear, and the app may load more for them:
                    // the screen is read again once the app is idle.
                    Screen screen = null;
                    do
                    {
                        MainThread.Invoke(() => screen = Screen.Read(Xamarin.Forms.Application.Current));
                    }
                    while (screen.HasNewRows && MainThread.WaitForIdle(_idleTimeout));
                    text.Append(screen.Text);
                    MainThread.Invoke(() => {
                        Screen.Flashed.ForEach(flashed => text.AppendLine("shown for a moment: " + flashed));
                        Screen.Flashed.Clear();
                        _scrolledTo.ForEach(row => text.AppendLine("scrolled to: " + row));
                        _scrolledTo.Clear();
                    });
                }
                catch (Exception e)
                {
                    text.AppendLine("!! the screen could not be read: " + e);
                }
            }

            var uris = HeadlessPlatformServices.OpenedUris;
            foreach (var uri in uris.Skip(_shownUris))
            {
                text.AppendLine("opened: " + uri);
            }

            _shownUris = uris.Count;
            var notification = NotificationManager.LastPosted;
            if (notification != null && notification != _shownNotification)
            {
                text.AppendLine($"notification: {notification.Title}: {notification.Text}");
            }

            _shownNotification = notification;
            return text.ToString();
        }

        private void Launch(Intent intent)
        {
            _activity = new MainActivity { Intent = intent };
            _isStopped = false;
            _activity.PerformCreate(null);
            _activity.PerformStart();
            _activity.PerformResume();
        }

        private MainActivity Running()
        {
            if (_activity == null || _isStopped)
            {
                throw new InvalidOperationException("the app is not in front; resume brings it");
            }

            return _activity;
        }

        private void Touch(string verb, string target, string argument, bool isMenuOnly)
        {
            Running();
            if (string.IsNullOrEmpty(target))
            {
                throw new ArgumentException(verb + " what?");
            }

            MainThread.Invoke(() =>
            {
                var touchables = Screen.Read(Xamarin.Forms.Application.Current).Touchables;
                Touchable touchable;
                if (int.TryParse(target, out var number))
                {
                    touchable = touchables.FirstOrDefault(t => t.Number == number && t.Can(verb) && (!isMenuOnly || t.IsMenuEntry));
                }
                else
                {
                    var candidates = touchables.Where(t => t.Can(verb) && (!isMenuOnly || t.IsMenuEntry)).ToList();
                    var name = Screen.Choose(candidates.Select(t => t.Name), target);
                    touchable = candidates.FirstOrDefault(t => t.Name == name);
                }

                if (touchable == null)
                {
                    throw new ArgumentException($"nothing to {verb}: {target}");
                }

                touchable.Do(verb, argument);
            });
        }

        private void Answer(string button)
        {
            Running();
            var alert = HeadlessDialogs.PendingAlerts.LastOrDefault();
            if (alert != null)
            {
                var choice = Screen.Choose(new[] { alert.Accept, alert.Cancel }, button) ?? throw new ArgumentException("no button " + button);
                HeadlessDialogs.Answer(alert, choice == alert.Accept);
                return;
            }

            var sheet = HeadlessDialogs.PendingActionSheets.LastOrDefault() ?? throw new InvalidOperationException("no alert or action sheet is shown");
            HeadlessDialogs.Answer(sheet, Screen.Choose(sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }), button)
                ?? throw new ArgumentException("no button " + button));
        }

        private static void Finger(string answer)
        {
            switch (answer)
            {
                case "ok":
                case "fail":
                    CrossFingerprint.Device.Availability = FingerprintAvailability.Available;
                    CrossFingerprint.Device.NextAnswer = answer == "ok";
                    break;
                case "none":
                    CrossFingerprint.Device.Availability = FingerprintAvailability.NoSensor;
                    break;
                default:
                    throw new ArgumentException("finger ok|fail|none");
            }
        }

        private void Resume()
        {
            if (_activity == null)
            {
                Launch(new Intent());
            }
            else if (_isStopped)
            {
                _activity.PerformStart();
                _activity.PerformResume();
                _isStopped = false;
            }
        }

        /// <summary>A push message arrives on a background thread, as from the push service.</summary>
        private static void Push(string arguments)
        {
            var words = Regex.Matches(arguments, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            if (words.Count < 4)
            {
                throw new ArgumentException("push TYPE ID TITLE MESSAGE");
            }

            PushDelivery.DeliverMessage(new RemoteMessage(Guid.NewGuid().ToString("N"), new Dictionary<string, string>
            {
                [Keys.NOTIFICATION_TYPE_KEY] = words[0],
                [Keys.RESOURCE_ID_KEY] = words[1],
                [Keys.TITLE_KEY] = words[2],
                [Keys.MESSAGE_KEY] = string.Join(" ", words.Skip(3)),
            }));
        }

        /// <summary>
        /// The tap starts the notification's Intent: a new start when the activity is gone, else
        /// (single top) the running activity gets it through OnNewIntent and comes to the front.
        /// </summary>
        private void OpenPush()
        {
            var intent = NotificationManager.LastPosted?.ContentIntent?.Intent ?? throw new InvalidOperationException("no notification was posted");
            if (_activity == null)
            {
                Launch(intent);
                return;
            }

            if (!_isStopped)
            {
                _activity.PerformPause();
            }

            _activity.PerformNewIntent(intent);
            if (_isStopped)
            {
                _activity.PerformStart();
                _isStopped = false;
            }

            _activity.PerformResume();
        }

        /// <summary>On the main thread, as the list scrolls: the row is printed after the command.</summary>
        private void OnListScrolled(Xamarin.Forms.ListView list, object item)
        {
            _scrolledTo.Add(Screen.RowText(list, item));
        }

        private void OnUnhandledException(Exception exception)
        {
            lock (_crashes)
            {
                _crashes.Add(exception);
            }
        }

        private static string Unquote(string text)
        {
            return text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
        }
    }
}
