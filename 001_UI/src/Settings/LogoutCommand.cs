using Library.Accounts;
using Library.Authentication;
using Library.Contacts;
using Library.Inbox;
using Library.Users;
using UI.Common.Infrastructure;
using UI.Common.Wrappers;
using UI.Schedule;
using Xamarin.Forms;

namespace UI.Settings
{
    public sealed class LogoutCommand : Command, ILogoutCommand
    {
        public LogoutCommand(IAuthenticationService authService,
                             IInboxService inboxService,
                             IUserService userService,
                             IGetScheduleCommand getScheduleCommand,
                             IScheduleService scheduleService,
                             IContactService contactService,
                             IAccountService accountService)
            : base(o =>
            {
                // Every cached service is cleared before signing out, on either path (the Settings
                // button or a refused session), so no cached inbox, user, schedule, contact or
                // account data remains for the next official.
                inboxService.ClearCache();
                userService.ClearCache();
                getScheduleCommand.ClearCache();
                contactService.ClearCache();
                accountService.ClearCache();
                scheduleService.ClearCache();
                Logout(authService, o);
            })
        {
        }

        private static void Logout(IAuthenticationService authService, object o)
        {
            // The command parameter must be an INavigablePageModel.
            var navigablePageModel = (INavigablePageModel) o;

            // Credentials are cleared before switching navigation, so the login stack never starts
            // with saved credentials present.
            authService.ClearCredentials();
            navigablePageModel.CoreMethods.SwitchOutRootNavigation(NavigationServiceNames.LoginNavigation);
        }
    }
}
