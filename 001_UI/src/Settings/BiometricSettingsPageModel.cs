/*
 * Page model exposing one persisted on/off setting, stored in the hard cache under the biometric
 * key and read again from the cache on every get.
 */
using Library;
using Library.Common;
using UI.Common;
using UI.Common.Wrappers;

namespace UI.Settings
{
    public sealed class BiometricSettingsPageModel : BasePageModel
    {
        private readonly IHardCacheWrapper _hardCache;

        public bool IsBiometricOn
        {
            get { return _hardCache.LoadOrDefault(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, false); }
            set
            {
                // Skips saving and notifying when the value is unchanged; an unset key reads as
                // false, so assigning false before anything is saved writes nothing.
                if (Equals(IsBiometricOn, value)) return;
                _hardCache.Save(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, value);
                RaisePropertyChanged();
            }
        }

        public BiometricSettingsPageModel(IHardCacheWrapper hardCache, IAnalytics analytics)
            : base(analytics)
        {
            _hardCache = hardCache;
        }
    }
}
