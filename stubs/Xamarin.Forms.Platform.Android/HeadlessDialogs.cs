// Stand-in for Xamarin.Forms' Android alert and action-sheet dialogs: a page's DisplayAlert and
// DisplayActionSheet are kept here as pending until a host answers them (Answer), which completes the
// awaiting code with that answer, as a tap on the dialog would. While one is pending, the main-thread
// stand-in counts a wait for the user, so a host's WaitForIdle returns.
using System.Collections.Generic;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class HeadlessDialogs
    {
        private static readonly object _subscriber = new object();
        private static readonly List<AlertArguments> _alerts = new List<AlertArguments>();
        private static readonly List<ActionSheetArguments> _actionSheets = new List<ActionSheetArguments>();

        public static IReadOnlyList<AlertArguments> PendingAlerts
        {
            get
            {
                lock (_alerts)
                {
                    return _alerts.ToArray();
                }
            }
        }

        public static IReadOnlyList<ActionSheetArguments> PendingActionSheets
        {
            get
            {
                lock (_actionSheets)
                {
                    return _actionSheets.ToArray();
                }
            }
        }

        /// <summary>
        /// Answers an alert: true for its Accept button, false for Cancel.
        /// </summary>
        public static void Answer(AlertArguments alert, bool accepted)
        {
            lock (_alerts)
            {
                if (!_alerts.Remove(alert))
                {
                    return;
                }
            }

            MainThread.Invoke(() =>
            {
                MainThread.EndWaitForUser();
                alert.SetResult(accepted);
            });
        }

        /// <summary>
        /// Answers an action sheet with the text of the button chosen (one of Buttons, Cancel or
        /// Destruction).
        /// </summary>
        public static void Answer(ActionSheetArguments actionSheet, string button)
        {
            lock (_actionSheets)
            {
                if (!_actionSheets.Remove(actionSheet))
                {
                    return;
                }
            }

            MainThread.Invoke(() =>
            {
                MainThread.EndWaitForUser();
                actionSheet.SetResult(button);
            });
        }

        internal static void Install()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(_subscriber, Page.AlertSignalName, (page, alert) =>
            {
                lock (_alerts)
                {
                    _alerts.Add(alert);
                }

                MainThread.BeginWaitForUser();
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(_subscriber, Page.ActionSheetSignalName, (page, actionSheet) =>
            {
                lock (_actionSheets)
                {
                    _actionSheets.Add(actionSheet);
                }

                MainThread.BeginWaitForUser();
            });
        }
    }
}
