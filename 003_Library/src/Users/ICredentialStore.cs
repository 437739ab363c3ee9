/*
 * Reads and saves StoredCredentials, with separate calls to clear the authentication and to clear
 * the saved credentials.
 */
using Library.Authentication;

namespace Library.Users
{
    public interface ICredentialStore
    {
        StoredCredentials GetCredentials();
        void SaveCredentials(StoredCredentials credsToStore);
        void ClearAuthentication();
        void ClearCredentials();
    }
}
