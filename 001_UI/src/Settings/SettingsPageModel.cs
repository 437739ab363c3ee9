/*
 * Exposes the settings screen's actions as bindable commands. The navigation and feedback commands
 * are injected and exposed unchanged. The logout, privacy-policy and map-preference commands are
 * built in the constructor as closures over the injected services. Logout records an analytics
 * event and then delegates to the injected logout command. The map reset removes the stored
 * preference and then awaits a confirmation alert.
 */
using Library;
using Library.Common;
using System;
using UI.Common;
using UI.Common.Wrappers;
using UI.iCal;
using Xamarin.Forms;

namespace UI.Settings
{
    public sealed class SettingsPageModel : BasePageModel
    {
        public INavigateToBiometricSettingsCommand NavigateToBiometricCommand { get; }
        public INavigateToNotificationsSettingsCommand NavigateToNotificationsCommand { get; }
        public INavigateToiCalPageCommand NavigateToiCalPageCommand { get; }
        public IOpenFeedbackCommand OpenFeedbackCommand { get; }
        public Command LogoutCommand { get; }

        Command _openPrivacyPolicyCommand;
        public Command OpenPrivacyPolicyCommand
        {
            get => _openPrivacyPolicyCommand;
            set
            {
                // When the same command instance is set again, the setter returns without storing
                // it or raising a change notification, so bindings are not refreshed needlessly.
                if (_openPrivacyPolicyCommand == value)
                {
                    return;
                }

                _openPrivacyPolicyCommand = value;
                RaisePropertyChanged();
            }
        }

        Command _clearMapAppPreferenceCommand;
        public Command ClearMapAppPreferenceCommand
        {
            get => _clearMapAppPreferenceCommand;
            set
            {
                // This uses the same guard as the privacy-policy setter, so no notification is
                // raised when the instance is unchanged.
                if (_clearMapAppPreferenceCommand == value)
                {
                    return;
                }

                _clearMapAppPreferenceCommand = value;
                RaisePropertyChanged();
            }
        }

        public SettingsPageModel(ILogoutCommand innerLogoutCommand,
                                 IOpenFeedbackCommand openFeedbackCommand,
                                 INavigateToiCalPageCommand navigateToiCalPageCommand,
                                 INavigateToNotificationsSettingsCommand navigateToNotificationsCommand,
                                 INavigateToBiometricSettingsCommand navigateToBiometricCommand,
                                 IDeviceWrapper deviceWrapper,
                                 IPersistentStorage persistentStorage,
                                 IAnalytics analytics) : base(analytics)
        {
            NavigateToBiometricCommand = navigateToBiometricCommand;
            NavigateToNotificationsCommand = navigateToNotificationsCommand;
            NavigateToiCalPageCommand = navigateToiCalPageCommand;
            OpenFeedbackCommand = openFeedbackCommand;

            // The inner logout clears every cached service and signs out.
            LogoutCommand = new Command(() =>
            {
                // The action is logged under the login event type, before the inner command runs.
                analytics.LogUserAction(Constants.LoggerEventTypes.LOGIN, "User manually logged out");

                // The page model itself is passed as the parameter of the injected logout command.
                innerLogoutCommand.Execute(this);
            });

            OpenPrivacyPolicyCommand = new Command(() =>
            {
                deviceWrapper.OpenUri("http://www.refereeapp.example/privacy-policy/");
            });

            // The handler is an async lambda, so the alert is awaited inside the command rather
            // than by the caller.
            ClearMapAppPreferenceCommand = new Command(async () =>
            {
                // The stored key is removed before the alert is shown, so the alert appears only
                // after removal has been requested.
                persistentStorage.RemoveData(Constants.UserPreferencesKeys.PREFERRED_MAPS_APP);
                await CoreMethods.DisplayAlert("Success", "Your preference has been reset. " +
                                              "You will be asked for your map preference the next time you request directions.", "OK");
            });
        }
    }
}
