using Library.Authentication;
using Library.Users;
using UI.Common.Wrappers;
using UI.Droid.DeviceSpecific;

[assembly: Xamarin.Forms.Dependency(typeof(CredentialStore))]
namespace UI.Droid.DeviceSpecific
{
    /// <summary>
    /// Keeps the signed-in user's credentials in the app's persistent storage. With nothing stored,
    /// GetCredentials gives an empty object rather than null.
    /// </summary>
    public sealed class CredentialStore : ICredentialStore
    {
        private const string CREDENTIALS_KEY = "Credentials";
        private readonly IPersistentStorage _storage = new PersistentStorage();

        public StoredCredentials GetCredentials()
        {
            return _storage.GetData<StoredCredentials>(CREDENTIALS_KEY) ?? new StoredCredentials();
        }

        public void SaveCredentials(StoredCredentials credsToStore)
        {
            _storage.SaveData(CREDENTIALS_KEY, credsToStore);
        }

        /// <summary>
        /// Drops the refresh token only, so the session ends but the username stays for the login
        /// page.
        /// </summary>
        public void ClearAuthentication()
        {
            var credentials = GetCredentials();
            credentials.RefreshToken = null;
            SaveCredentials(credentials);
        }

        public void ClearCredentials()
        {
            _storage.RemoveData(CREDENTIALS_KEY);
        }
    }
}
