/*
 * Persisted login data: username, password and the latest issued refresh token.
 */
namespace Library.Authentication
{
    public sealed class StoredCredentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string RefreshToken { get; set; }
    }
}
