/*
 * Offers, after login, to require a biometric check whenever the app is opened. The answer is
 * stored under a hard-cache key, and a missing value (the null default) means the user was never
 * asked. If the user has already declined, the command only logs whether biometrics are available.
 * It always returns false.
 */
using System.Threading.Tasks;
using Library;
using Library.Common;
using Plugin.Fingerprint.Abstractions;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Login
{
    public sealed class PromptForBiometricSettingCommand : AsyncCommand<bool>, IPromptForBiometricSettingCommand
    {
        public PromptForBiometricSettingCommand(IFingerprint biometric, IHardCacheWrapper hardCache, IAnalytics analytics)
            : base(o => PromptForBiometricSettingAsync(biometric, hardCache, analytics, o))
        {}

        private static async Task<bool> PromptForBiometricSettingAsync(IFingerprint biometric, IHardCacheWrapper hardCache, IAnalytics analytics, object o)
        {
            var pageModel = (INavigablePageModel)o;

            var isFingerprintOn = hardCache.LoadOrDefault<bool?>(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, null);
            var isFingerprintAvailable = await biometric.IsAvailableAsync();

            //only notify if they haven't had this setting before
            if(!isFingerprintOn.HasValue && isFingerprintAvailable)
            {
                var answer = await pageModel.CoreMethods.DisplayAlert($"Require {BiometricCapabilityIdentifier.LowercaseBiometricType} when opened?", $"For additional security, would you like to require {BiometricCapabilityIdentifier.LowercaseBiometricType} whenever ArbiterMobile is opened? You can also change this anytime in settings.", "Activate now", "Maybe later");

                // Both answers are saved, including "Maybe later" as false. After that the prompt
                // never appears again, and later runs take the logging branch.
                hardCache.Save(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, answer);
            }
            else if (isFingerprintOn.HasValue && !isFingerprintOn.Value)
            {
                if (isFingerprintAvailable)
                {
                    analytics.LogUserAction(Constants.LoggerEventTypes.FINGERPRINT, $"User has {BiometricCapabilityIdentifier.LowercaseBiometricType} on open available but turned off");
                }
                else
                {
                    analytics.LogUserAction(Constants.LoggerEventTypes.FINGERPRINT, $"User has {BiometricCapabilityIdentifier.LowercaseBiometricType} on open unavailable and turned off");
                }
            }

            return false;
        }
    }
}
