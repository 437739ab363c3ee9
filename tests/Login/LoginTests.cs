/*
 * Drives the login flows end to end through AppSession, which starts the app against a running
 * backend, takes text commands such as tap, menu, sleep and resume, and returns the rendered
 * screen as text. Each test owns one session, disposed by await using. Commands run in order, so
 * each assertion reads the screen left by the command just before it. The class joins the
 * ApiCollection, so xUnit runs its tests one at a time with the other classes in that collection.
 */
using System.Threading.Tasks;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// The login jobs (log in, troubleshoot, fingerprint lock, log out) through the host stand-in on
    /// the backend stand-in's seed.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class LoginTests
    {
        /// <summary>
        /// The session-expired notice. The tests expect it only when a failed fingerprint or a
        /// refused session ends the session, never after a wrong password or a logout.
        /// </summary>
        private const string Expired = "Your session has expired. Please sign in again.";

        [Fact]
        public async Task LogInShowsTheOfficialsScheduleAndLogOutOffersTheUsernameAgain()
        {
            await using var app = await AppSession.Start();

            // LogIn with no arguments signs in the default account and returns the first screen
            // after sign-in, the schedule marked as shown in the sidebar.
            var screen = app.LogIn();
            Assert.Contains("[1] Schedule  <- shown", screen);
            Assert.Contains("Soccer U14 | Northgate Park - Field 2", screen);

            app.Run("menu Settings");
            screen = app.Run("tap Logout");
            Assert.StartsWith("== Login ==", screen);
            Assert.Contains("entry \"Email\": " + AppSession.Username, screen);
            // After a logout, a restart still opens on the login page, so the logout is kept
            // across starts.
            Assert.StartsWith("== Login ==", app.Restart());

            screen = app.LogIn("sam.okafor@example.com", "offside456");
            Assert.Contains("Softball Adult Co-ed | Accept/Decline | Riverside Fields - Diamond 2", screen);
            // The second account sees its own game and none of the first account's, so schedule
            // data does not carry over between accounts.
            Assert.DoesNotContain("Soccer U14 | Northgate Park - Field 2", screen);
        }

        [Fact]
        public async Task WrongPasswordAndStoppedBackendShowTheirMessageOnly()
        {
            await using var app = await AppSession.Start();

            var screen = app.LogIn(password: "whistle124");
            Assert.Contains("*The username/password entered is invalid, please try again.", screen);
            Assert.DoesNotContain(Expired, screen);

            // With the backend stopped, the next sign-in cannot connect, so the app shows the
            // connection message and stays on the login page.
            await app.Server.StopAsync();
            screen = app.LogIn();
            Assert.Contains("Please check your internet connection and try again.", screen);
            Assert.StartsWith("== Login ==", screen);
        }

        [Fact]
        public async Task TroubleshootAndTheHiddenBoxShowTheirAlerts()
        {
            await using var app = await AppSession.Start();

            Assert.Contains("-- alert: Troubleshooting --", app.Run("tap Troubleshoot"));
            app.Run("answer OK");
            // Each alert has to be answered before the next tap. Tapping the unlabelled box shows
            // an alert listing the backend API version paths.
            Assert.Contains("/v2/ /v3.8/", app.Tap("(blank)"));
            app.Run("answer OK");
        }

        [Fact]
        public async Task FingerprintChosenAtLoginLocksTheAppOnResumeAndAFailureClearsTheCaches()
        {
            await using var app = await AppSession.Start();
            // Typing the credentials and tapping Sign In step by step lets the test assert and
            // answer the fingerprint prompt raised at sign-in.
            app.Run("type Email " + AppSession.Username);
            app.Run("type Password " + AppSession.Password);
            Assert.Contains("-- alert: Require fingerprint when opened? --", app.Run("tap Sign In"));
            app.Run("answer Activate now");
            Assert.Contains("ZV-100-01", app.Run("menu ZalroVo"));

            app.Run("menu Settings");
            Assert.Contains("opens:\": on", app.Run("tap Fingerprint"));
            app.Run("sleep");
            app.Run("finger ok");
            Assert.Contains("opens:\": on", app.Run("resume"));
            app.Run("sleep");
            app.Run("finger none");
            Assert.Contains("-- alert: Fingerprint not available --", app.Run("resume"));
            // When no fingerprint is available, the app shows an alert, and answering it lets the
            // official back in instead of signing out.
            Assert.Contains("opens:\": on", app.Run("answer OK"));
            // A notification tapped behind the lock opens once the lock lets the official in.
            app.Run("sleep");
            app.Run("push GameChange G1001 Moved \"Your game moved\"");
            var screen = app.Run("open-push");
            Assert.Contains("-- alert: Fingerprint not available --", screen);
            Assert.DoesNotContain("Game 1001", screen);
            Assert.Contains("Game 1001", app.Run("answer OK"));
            app.Run("sleep");
            // A failed fingerprint signs the official out and shows the expired notice.
            app.Run("finger fail");
            screen = app.Run("resume");
            Assert.StartsWith("== Login ==", screen);
            Assert.Contains(Expired, screen);

            // The next official sees none of the last one's cached data.
            app.LogIn("sam.okafor@example.com", "offside456");
            screen = app.Run("menu ZalroVo");
            Assert.Contains("ZV-101-01", screen);
            Assert.DoesNotContain("ZV-100-01", screen);
        }

        [Fact]
        public async Task SwitchedOffFingerprintAndTheLoginPageAreNotLocked()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu Settings");
            app.Run("tap Fingerprint");
            // This toggle turns the requirement on, and reopening the page shows that the change
            // was kept.
            app.Run("toggle Require");
            app.Run("back");
            Assert.Contains("opens:\": on", app.Run("tap Fingerprint"));

            app.Run("back");
            app.Run("tap Logout");
            app.Run("sleep");
            app.Run("finger ok");
            var screen = app.Run("resume");
            // A resume on the login page stays there without the expired notice, even though the
            // requirement is on.
            Assert.StartsWith("== Login ==", screen);
            Assert.DoesNotContain(Expired, screen);

            app.LogIn();
            app.Run("tap Fingerprint");
            app.Run("toggle Require");
            app.Run("sleep");
            // With the requirement toggled off, a resume goes straight back to the page, and its
            // switch now reads off.
            Assert.Contains("opens:\": off", app.Run("resume"));
        }

        [Fact]
        public async Task RefusedSessionEndsOnTheLoginPageAtTheNextCall()
        {
            await using var app = await AppSession.SignedIn();

            // While the inner ApiSession is alive, the app's current session is refused. The next
            // call that needs it lands on the login page with the notice, and the email is kept.
            await using (await ApiSession.Start())
            {
                var screen = app.Run("menu ZalroVo");
                Assert.StartsWith("== Login ==", screen);
                Assert.Contains(Expired, screen);
                Assert.Contains("entry \"Email\": " + AppSession.Username, screen);
            }
        }
    }
}
