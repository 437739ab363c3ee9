using Library.Authentication;
using UI.Common.Infrastructure;
using UI.Common.Wrappers;
using Xamarin.Forms;

namespace UI.Settings
{
    public sealed class LogoutCommand : Command, ILogoutCommand
    {
        public LogoutCommand(IAuthenticationService authService)
            : base(o => Logout(authService, o))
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
