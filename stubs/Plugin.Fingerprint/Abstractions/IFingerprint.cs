// Stand-in for Plugin.Fingerprint's IFingerprint (package not served): the fingerprint sensor.
using System.Threading.Tasks;

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync();

        Task<FingerprintAvailability> GetAvailabilityAsync();

        Task<FingerprintAuthenticationResult> AuthenticateAsync(string reason);
    }
}
