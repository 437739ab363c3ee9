using System.Threading.Tasks;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The app's start through the host stand-in: MainActivity, the Bootstrapper and the app's first page.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class StartTests
    {
        [Fact]
        public async Task StartShowsLoginThenTheScheduleOnceALoginIsStored()
        {
            await using var app = await AppSession.Start();
            Assert.StartsWith("== Login ==", app.Screen);

            app.LogIn();
            var screen = app.Restart();

            Assert.Contains("[1] Schedule  <- shown", screen);
            Assert.Contains("== Schedule ==", screen);
            Assert.Contains("Soccer U14 | Northgate Park - Field 2", screen);
            Assert.DoesNotContain("!!", screen);
        }
    }
}
