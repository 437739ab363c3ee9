// Stand-in for the device's fingerprint sensor behind Plugin.Fingerprint (package not served). The host sets
// what the sensor does: Availability (Available by default) and NextAnswer, the answer to the next read only
// (false, a refused finger, by default and again after each read).
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public sealed class FingerprintDevice : IFingerprint
    {
        public FingerprintAvailability Availability { get; set; } = FingerprintAvailability.Available;

        public bool NextAnswer { get; set; }

        public Task<bool> IsAvailableAsync()
        {
            return Task.FromResult(Availability == FingerprintAvailability.Available);
        }

        public Task<FingerprintAvailability> GetAvailabilityAsync()
        {
            return Task.FromResult(Availability);
        }

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(string reason)
        {
            var authenticated = Availability == FingerprintAvailability.Available && NextAnswer;
            NextAnswer = false;
            return Task.FromResult(new FingerprintAuthenticationResult { Authenticated = authenticated });
        }
    }
}
