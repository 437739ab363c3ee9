/*
 * Runs the biometric check that gates the app when it opens and reports the result through the
 * messaging center as either a pass message or an authentication-failure message. The scan only
 * happens when CyretixApp.IsLaunchingFromHomeOrLock is set or the device reports Android.
 * Otherwise the command passes at once. It always returns false.
 */
using System;
using System.Threading.Tasks;
using Library;
using Library.Common;
using Plugin.Fingerprint.Abstractions;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Login
{
    public sealed class ReadBiometricCommand : AsyncCommand<bool>, IReadBiometricCommand
    {
        public ReadBiometricCommand(IFingerprint biometric, IMessagingCenter messagingCenter, IDeviceWrapper device, IAnalytics analytics)
            : base(o => ReadFingerprintAsync(biometric, messagingCenter, device, analytics, o))
        {}

        private static async Task<bool> ReadFingerprintAsync(IFingerprint biometric, IMessagingCenter messagingCenter, IDeviceWrapper device, IAnalytics analytics, object o)
        {
            // On Android every call performs the check. On other platforms only a call with the
            // launch flag set does so.
            if (CyretixApp.IsLaunchingFromHomeOrLock || device.OS == "Android")
            {
                var pageModel = (INavigablePageModel)o;
                
                var isAvailable = await biometric.IsAvailableAsync();
                if (isAvailable)
                {
                    analytics.LogUserAction(Constants.LoggerEventTypes.FINGERPRINT, $"User has {BiometricCapabilityIdentifier.LowercaseBiometricType} on open available and turned on");
                    var authResult = await biometric.AuthenticateAsync($"{BiometricCapabilityIdentifier.UppercaseBiometricType} required due to app settings");

                    // A failed or cancelled scan sends the failure message, and a successful one
                    // sends the pass message.
                    messagingCenter.Send(new Object(), authResult.Authenticated ? Constants.MessageKeys.BIOMETRIC_PASS : Constants.MessageKeys.AUTHENTICATION_FAILURE);
                }
                else
                {
                    // When biometrics cannot be used, the command logs the availability reason,
                    // alerts the user and still sends the pass message. An unusable sensor
                    // therefore never blocks entry.
                    var availability = await biometric.GetAvailabilityAsync();

                    analytics.LogUserAction(Constants.LoggerEventTypes.FINGERPRINT, $"User has {BiometricCapabilityIdentifier.LowercaseBiometricType} on open unavailable but still turned on, Error: {availability}");

                    await pageModel.CoreMethods.DisplayAlert($"{BiometricCapabilityIdentifier.UppercaseBiometricType} not available", "Make sure this capability is enabled in your device settings. Turn this off in app settings.", "OK");

                    messagingCenter.Send(new Object(), Constants.MessageKeys.BIOMETRIC_PASS);
                    
                }

                // The flag is reset after any check, so on non-Android devices the next call
                // passes without scanning until the flag is set again.
                CyretixApp.IsLaunchingFromHomeOrLock = false;
            }
            else
            {
                messagingCenter.Send(new Object(), Constants.MessageKeys.BIOMETRIC_PASS);
            }


            return false;
        }
    }
}
