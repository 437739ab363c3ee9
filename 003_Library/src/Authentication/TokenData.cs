/*
 * Holds an access token, its refresh token and the absolute UTC time it expires, worked out once
 * at construction from a lifetime in seconds.
 */
using System;
using Library.Common;

namespace Library.Authentication
{
    public sealed class TokenData
    {
        public TokenData(
            string token,
            string refreshToken,
            int expiresIn)
        {
            Token = token;
            RefreshToken = refreshToken;
            // For example, expiresIn 3600 sets the expiry one hour after this constructor runs.
            ExpiresAt = SystemTime.UtcNow().AddSeconds(expiresIn);
        }

        public string Token { get; private set; }
        public string RefreshToken { get; private set; }
        public DateTime ExpiresAt { get; private set; }

        public void InvalidateToken()
        {
            // Setting the expiry to now makes IsAuthorizationFresh, which needs 60 seconds left,
            // report false from then on.
            ExpiresAt = SystemTime.UtcNow();
        }
    }
}
