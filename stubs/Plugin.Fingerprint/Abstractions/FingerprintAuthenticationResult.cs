// Stand-in for Plugin.Fingerprint's FingerprintAuthenticationResult (package not served): the outcome of one read.
namespace Plugin.Fingerprint.Abstractions
{
    public sealed class FingerprintAuthenticationResult
    {
        public bool Authenticated { get; set; }
    }
}
