/*
 * Checks push handling end to end: the device registers with the backend after sign-in and on
 * later starts, tapping a notification opens the right page, and sidebar entries count unread
 * pushes. The push command delivers a message with a type, id, title and body, and open-push taps
 * the notification just delivered. Backend state is read through ApiState from the server's
 * services. The expected registration is built from values the app stored in PersistentStorage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyretixApi;
using Microsoft.Extensions.DependencyInjection;
using Tests.App;
using Tests.Library;
using UI.Droid.DeviceSpecific;
using Xunit;

namespace Tests.Push
{
    /// <summary>
    /// The push jobs (registration, notification taps, sidebar badges) through the host stand-in,
    /// which hands the app a push token at each start and push messages on request.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class PushTests
    {
        [Fact]
        public async Task DeviceAndStoredTokenAreRegisteredAfterLoginAndOnLaterStarts()
        {
            await using var app = await AppSession.SignedIn();
            // Devices maps an official's id to that official's device id and token pairs.
            var devices = app.Server.Services.GetRequiredService<ApiState>().Devices;

            Assert.Equal(Registered(), devices["U100"]);

            // Clearing the map and restarting shows that registration is sent again on a plain
            // start, not only after sign-in. U101 never signed in here, so it stays absent.
            devices.Clear();
            app.Restart();
            Assert.Equal(Registered(), devices["U100"]);
            Assert.False(devices.ContainsKey("U101"));
        }

        [Fact]
        public async Task TapsOpenTheGameTheTransactionAndTheInboxItem()
        {
            await using var app = await AppSession.SignedIn();

            app.Run("push GameChange G1001 \"Game changed\" \"Your game moved\"");
            var screen = app.Run("open-push");
            Assert.Contains("== Game Details ==", screen);
            Assert.Contains("Game 1001", screen);

            app.Run("push GamePaid T3 Paid \"You were paid\"");
            screen = app.Run("open-push");
            Assert.Contains("== Transaction Details ==", screen);
            Assert.Contains("Lakeside High School Basketball #2003", screen);

            app.Run("back");
            app.Run("push GroupAnnouncement A1 News \"Kickoff meeting\"");
            screen = app.Run("open-push");
            Assert.Contains("== Metro Youth Soccer - Dana Whitfield ==", screen);
            Assert.Contains("Spring season kickoff meeting", screen);

            // A push of an unknown type adds no notification line to the screen.
            Assert.DoesNotContain("notification:", app.Run("push Bogus 1 Odd \"unknown type\""));
        }

        [Fact]
        public async Task TapWhileLoggedOutOpensAfterLogin()
        {
            await using var app = await AppSession.Start();

            app.Run("push NewGameAssignment G1001 New \"A new game\"");
            // A notification tapped while signed out waits behind the login page and opens right
            // after sign-in.
            Assert.StartsWith("== Login ==", app.Run("open-push"));

            var screen = app.LogIn();
            Assert.Contains("== Game Details ==", screen);
            Assert.Contains("Game 1001", screen);
        }

        [Fact]
        public async Task InboxTapAfterAnExpiredSessionIsLeftToTheInbox()
        {
            await using var app = await AppSession.SignedIn();
            await using (await ApiSession.Start())
            {
                app.Run("push GameChange G1001 Changed \"Your game moved\"");
                Assert.StartsWith("== Login ==", app.Run("menu Schedule"));
            }

            // Points API_BASE_URL at this server so that the sign-in below reaches it.
            Environment.SetEnvironmentVariable("API_BASE_URL", app.Server.Urls.First());

            app.Run("push GroupAnnouncement A1 News \"Kickoff meeting\"");
            app.Run("open-push");
            // The inbox notification tapped on the login page opens its item after sign-in. The
            // earlier game change was never tapped, so it opens nothing.
            var screen = app.LogIn();
            Assert.Contains("== Metro Youth Soccer - Dana Whitfield ==", screen);
        }

        [Fact]
        public async Task BadgesCountPushesUntilTheSectionOpensAndKeptOnesShowAtTheNextStart()
        {
            await using var app = await AppSession.SignedIn();

            app.Run("push GameChange G1001 Changed \"Your game moved\"");
            app.Run("push GamePaid T3 Paid \"You were paid\"");
            app.Run("push GroupAnnouncement A1 News \"Kickoff meeting\"");
            var screen = app.Run("push MassEmail E2 Mail \"Mileage\"");
            // The counts here: one game change gives Schedule one, the announcement and the mass
            // email give Inbox two, and one payment gives the fourth entry one.
            Assert.Contains("[1] Schedule | image: one", screen);
            Assert.Contains("[3] Inbox | image: two", screen);
            Assert.Contains("[4] ZalroVo | image: one", screen);

            Assert.Contains("[4] ZalroVo  <- shown", app.Run("menu ZalroVo"));
            // Opening a section clears its count.
            Assert.DoesNotContain("Inbox | image", app.Run("menu Inbox"));
            app.Run("menu Settings");
            app.Run("sleep");
            app.Run("push GamePaid T2 Paid \"Paid again\"");
            app.Run("push GamePaid T1 Paid \"And again\"");
            // Two payments pushed while asleep show as two after resume, counted from zero because
            // the section had been opened.
            Assert.Contains("[4] ZalroVo | image: two", app.Run("resume"));

            app.Run("back");
            app.Run("push GameReminder G1001 Reminder \"Tomorrow\"");
            app.Run("push GamePaid T3 Paid \"Paid once more\"");
            screen = app.Restart();
            // The two kept payments plus one more show as three after a restart, and no schedule
            // count shows.
            Assert.Contains("[4] ZalroVo | image: three", screen);
            Assert.DoesNotContain("Schedule | image", screen);

            app.Run("back");
            app.Run("push GamePaid T2 Paid \"Tapped one\"");
            app.Run("open-push");
            app.Run("back");
            app.Run("back");
            // Opening a payment notification clears the fourth entry's count.
            Assert.DoesNotContain("ZalroVo | image", app.Run("resume"));
        }

        /// <summary>
        /// The expected registration for this device is its stored DeviceId mapped to its stored
        /// FirebaseToken, both read back from PersistentStorage.
        /// </summary>
        private static Dictionary<string, string> Registered()
        {
            return new Dictionary<string, string>
            {
                [PersistentStorage.GetData<string>("DeviceId")] = PersistentStorage.GetData<string>("FirebaseToken")
            };
        }
    }
}
