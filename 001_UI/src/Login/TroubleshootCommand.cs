/*
 * Logs a troubleshoot action to analytics. Then, when the parameter is an ILoginPageModel, it
 * shows an alert listing common sign-in problems.
 */
using System;
using System.Threading.Tasks;
using Library;
using Library.Common;
using UI.Common;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Login
{
    public sealed class TroubleshootCommand : AsyncCommand<bool>, ITroubleshootCommand
    {
        public TroubleshootCommand(IAnalytics analytics) : base(o => TroubleshootAsync(analytics, o))
        {
        }

        private static async Task<bool> TroubleshootAsync(IAnalytics analytics, object o)
        {
            analytics.LogUserAction(Constants.LoggerEventTypes.LOGIN, "Troubleshoot pressed");

            // Any other parameter skips the alert, but the action is still logged and the result
            // is still true.
            var targetPage = o as ILoginPageModel;
            if (targetPage != null)
            {
                // The alert is awaited, so the command stays pending, and CanExecute stays false,
                // until the alert is dismissed.
                await targetPage.CoreMethods.DisplayAlert("Troubleshooting", "1) Invalid Email Address \nIf you don't know what your email address is try contacting one of your group administrators. \n\n2) Invalid Password \nMake sure caps lock is off, as passwords are case sensitive. Otherwise log onto our full site to reset your password.", "OK");
            }
            return true;
        }
    }
}
