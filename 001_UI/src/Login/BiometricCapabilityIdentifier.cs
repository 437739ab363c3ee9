/*
 * Biometric names inserted into prompts and log text, in a capitalised form and a lower-case form.
 */
namespace UI.Login
{
    /// <summary>
    /// Names used to display text to user based on device capability.
    /// </summary>
    public static class BiometricCapabilityIdentifier
    {
        public static string UppercaseBiometricType = "Fingerprint";

        public static string LowercaseBiometricType = "fingerprint";
    }
}
