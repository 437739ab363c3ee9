using System.Threading.Tasks;
using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// The library's services, joined as the app joins them, against the backend stand-in.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class ServicesAgainstApiTests
    {
        [Fact]
        public async Task ExpiredTokenIsRefreshedBeforeTheCall()
        {
            await using var api = await ApiSession.SignedIn("--TOKEN_LIFETIME_SECONDS=1");
            var firstRefreshToken = api.Credentials.Stored.RefreshToken;
            await Task.Delay(1500);

            var user = await api.Users.GetSelf();

            Assert.Equal("U100", user.Id);
            Assert.NotEqual(firstRefreshToken, api.Credentials.Stored.RefreshToken);
            Assert.Empty(api.Messages.Sent);
        }
    }
}
