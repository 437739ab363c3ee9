// Stand-in for Plugin.Fingerprint's FingerprintAvailability (package not served): why the sensor can or cannot be used.
namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAvailability
    {
        Available,
        NoSensor
    }
}
