/*
 * Signs the user in from the login page model. It clears any kicked-session text, authenticates
 * with the entered credentials and loads the current user. It then offers the biometric setting,
 * switches the root navigation to the menu and registers for push notifications. A refused login
 * becomes an exception that carries the message for the user.
 */
using System;
using System.Threading.Tasks;
using Library.Authentication;
using Library.Common;
using Library.Users;
using UI.Common.AsyncCommand;
using UI.Common.Infrastructure;
using UI.Notifications;

namespace UI.Login
{
    public sealed class LoginCommand : AsyncCommand<bool>, ILoginCommand
    {

        public LoginCommand(IUserService userService, IAuthenticationService authService, IPushNotificationRegistrationManager registrationManager, IPromptForBiometricSettingCommand biometricPrompt, IAnalytics analytics)
            : base(o => LoginAsync(userService, authService, registrationManager, biometricPrompt, analytics, o))
        { }

        private static async Task<bool> LoginAsync(IUserService userService, IAuthenticationService authService, IPushNotificationRegistrationManager registrationManager, IPromptForBiometricSettingCommand biometricPrompt, IAnalytics analytics, object parameter)
        {
            var viewModel = (ILoginPageModel) parameter;

            if (!String.IsNullOrWhiteSpace(viewModel.KickedHelperText))
            {
                viewModel.KickedHelperText = "";
            }

            try
            {
                await authService.Authenticate(viewModel.LoginModel.Username, viewModel.LoginModel.Password);
            }
            catch (AuthenticationException)
            {
                // The refused login also sent "authenticationFailure", which set the expired-session text.
                viewModel.KickedHelperText = "";
                throw new Exception("*The username/password entered is invalid, please try again.");
            }

            var self = await userService.GetSelf(true);
            // A null user ends the login early but still reports true. Navigation is not switched,
            // the password is not cleared and push registration is skipped.
            if (self == null)
            {
                return true;
            }

            // The biometric prompt is awaited first, so the user answers it before the root
            // navigation changes.
            await biometricPrompt.ExecuteAsync(viewModel);

            // The password is cleared only after a successful sign-in, just before leaving the
            // login page.
            viewModel.LoginModel.Password = "";
            viewModel.CoreMethods.SwitchOutRootNavigation(NavigationServiceNames.MenuNavigation);
            registrationManager.RegisterForPushNotifications();
            return true;
        }
    }
}
