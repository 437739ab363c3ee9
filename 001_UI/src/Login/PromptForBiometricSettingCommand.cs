using System.Threading.Tasks;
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

        private static async Task<bool> PromptForBiometricSettingAsync(IFingerprint biometric, IHardCacheWrapper cacheWrapper, IAnalytics analytics, object o)
        {
            var pageModel = (INavigablePageModel)o;

            var isFingerprintOn = cacheWrapper.LoadOrDefault<bool?>("foregroundBiometric", null);
            var isFingerprintAvailable = await biometric.IsAvailableAsync();

            //only notify if they haven't had this setting before
            if(!isFingerprintOn.HasValue && isFingerprintAvailable)
            {
                var answer = await pageModel.CoreMethods.DisplayAlert($"Require {BiometricCapabilityIdentifier.LowercaseBiometricType} when opened?", $"For additional security, would you like to require {BiometricCapabilityIdentifier.LowercaseBiometricType} whenever ArbiterMobile is opened? You can also change this anytime in settings.", "Activate now", "Maybe later");

                cacheWrapper.Save("foregroundBiometric", answer);
            }
            else if (isFingerprintOn.HasValue && !isFingerprintOn.Value)
            {
                if (isFingerprintAvailable)
                {
                    analytics.LogUserAction("User Event: Fingerprint", $"User has {BiometricCapabilityIdentifier.LowercaseBiometricType} on open available but turned off", 0);
                }
                else
                {
                    analytics.LogUserAction("User Event: Fingerprint", $"User has {BiometricCapabilityIdentifier.LowercaseBiometricType} on open unavailable and turned off", 0);
                }
            }

            return false;
        }
    }
}
