/*
 * Runs the game workflows on the seeded schedule through the app session: the details page and its
 * people, accept with and without a group contract, decline with a required reason, the postgame
 * report, texting partners and directions. Each test starts from the schedule, taps a game by its
 * row text, then checks both the details screen and the schedule row after returning. Seeded games
 * are found by their times and titles, so the seed's text and the page's formatting must match
 * exactly.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Games
{
    /// <summary>
    /// The game jobs, run through the host stand-in on the backend stand-in's seed, signed in as
    /// Jordan Reyes.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class GamesTests
    {
        [Fact]
        public async Task GameDetailsShowTheGameAndOpenItsPeople()
        {
            await using var app = await AppSession.SignedIn();

            var screen = app.Tap("Basketball JV");
            // The game was two days ago; the en-US format matches the page's date line.
            var start = DateTime.Today.AddDays(-2).ToString("ddd, MMM dd, yyyy", new CultureInfo("en-US"));
            Assert.Contains("Game 2004\nNorth Hills\n@ Lakeside Lakers\n" + start + " 5:30 PM - 7:00 PM\n", screen);
            Assert.Contains("Status: Confirmed\nLakeside High School - Aux Gym\n", screen);
            Assert.Contains("1200 Shore Drive | Main Gym entrance | Lakeside, | IL | 62711", screen);
            Assert.Contains("Umpire: | Taylor Nguyen", screen);
            Assert.Contains("Site Contact: | Chris Dunn", screen);
            // The total is the sum of the three fees: 55.00 + 12.50 + 0.00 = 67.50.
            Assert.Contains("Game Fee\n$55.00\nTravel Fee\n$12.50\nPer Diem\n$0.00\nTotal\n$67.50\n", screen);

            // The open slot has nobody to show.
            Assert.Contains("== Game Details ==", app.Run("tap Umpire 2"));
            // Tapping the umpire opens that official's profile, and back returns to the game
            // before the site contact is tried.
            Assert.Contains("Mobile: | (555) 010-1600", app.Run("tap Umpire:"));
            app.Run("back");
            Assert.Contains("Work: | (555) 010-3110", app.Run("tap Site Contact"));
        }

        [Fact]
        public async Task AcceptShowsTheGroupContractFirstAndAcceptsTheLinkedGames()
        {
            await using var app = await AppSession.SignedIn();
            app.Tap("9:00 AM | Soccer U12");

            // This game's group has a contract, so Accept shows it first instead of accepting.
            var screen = app.Run("tap Accept");
            Assert.Contains("== Contract ==", screen);
            Assert.Contains("arrive 30 minutes before kickoff", screen);
            // Closing the contract with the red X accepts nothing; the game stays Pending and
            // keeps its Accept button.
            screen = app.Run("tap image: redx");
            Assert.Contains("Status: Pending", screen);
            Assert.Contains("button: Accept", screen);

            app.Run("tap Accept");
            // Agreeing with the green check accepts this game and its linked game together, as the
            // count of 2 shows.
            screen = app.Run("tap image: greencheck");
            Assert.Contains("Status: Accepted", screen);
            Assert.Contains("2 game(s) have been accepted.", screen);
            Assert.DoesNotContain("button: Accept", screen);

            screen = app.Run("back");
            Assert.Contains("9:00 AM | Soccer U12 | Northgate Park - Field 3", screen);
            Assert.Contains("11:00 AM | Soccer U12 | Northgate Park - Field 3", screen);
            // The other pending game is untouched and still offers Accept/Decline.
            Assert.Contains("Basketball Varsity | Accept/Decline", screen);
        }

        [Fact]
        public async Task AcceptWithoutAContractAcceptsTheGameAtOnce()
        {
            await using var app = await AppSession.SignedIn();
            app.Tap("Basketball Varsity | Accept/Decline");

            // With no contract, Accept acts at once without a confirmation page.
            var screen = app.Run("tap Accept");
            Assert.Contains("Status: Accepted", screen);
            Assert.Contains("1 game(s) have been accepted.", screen);

            screen = app.Run("back");
            Assert.Contains("7:30 PM | Basketball Varsity | Lakeside High School - Main Gym | Rescheduled", screen);
            Assert.Contains("9:00 AM | Soccer U12 | Accept/Decline", screen);
        }

        [Fact]
        public async Task DeclineNeedsAReasonThenRemovesTheGame()
        {
            await using var app = await AppSession.SignedIn();
            app.Tap("Soccer U14 | Accept/Decline");

            // Submit stays disabled until the reason has text; clearing the reason disables it
            // again.
            Assert.Contains("button: Submit (disabled)", app.Run("tap Decline"));
            Assert.Contains("] button: Submit", app.Run("type Reason Out"));
            Assert.Contains("button: Submit (disabled)", app.Run("type Reason"));
            app.Run("type Reason Out of town");
            var screen = app.Run("tap Submit");

            Assert.Contains("== Schedule ==", screen);
            Assert.DoesNotContain("Soccer U14 | Accept/Decline", screen);
            // The declined game is removed from the schedule, not just marked.
            Assert.Contains("shown for a moment: Declined game(s) have been removed.", screen);

            // Its details no longer load, and then offer no decision.
            app.Run("push GameChange G1012 Moved \"Your game moved\"");
            screen = app.Run("open-push");
            Assert.Contains("Error: Game not found.", screen);
            Assert.DoesNotContain("button: Accept", screen);
            Assert.DoesNotContain("button: Decline", screen);
        }

        [Fact]
        public async Task PostgameReportIsFiledThenOpensReadOnly()
        {
            await using var app = await AppSession.SignedIn();
            app.Tap("Soccer U16 | Report");
            app.Run("tap Postgame Report");

            app.Run("type Away x");
            app.Run("type Home 3");
            app.Run("type Notes Heavy rain");
            app.Run("pick Jordan Late");
            app.Run("pick Morgan No Show");
            var screen = app.Run("tap image: greencheck");
            // A non-numeric away score blocks filing, so the page stays and nothing is sent.
            Assert.Contains("Error: Scores must be whole numbers.", screen);

            app.Run("type Away 1");
            screen = app.Run("tap image: greencheck");
            Assert.Contains("== Schedule ==", screen);
            // Once filed, the row's Report label gives way to the game's site.
            Assert.Contains("10:30 AM | Soccer U16 | Northgate Park - Field 1", screen);
            Assert.Contains("shown for a moment: Postgame report has been filed.", screen);

            app.Tap("Soccer U16 | Northgate Park - Field 1");
            screen = app.Run("tap Postgame Report");
            Assert.Contains("entry \"Away Score\": 1 (disabled)", screen);
            Assert.Contains("entry \"Home Score\": 3 (disabled)", screen);
            Assert.Contains("editor \"Notes/Comments\": Heavy rain (disabled)", screen);
            Assert.Contains("picker \"Jordan Reyes\": Late", screen);
            // An official with no pick is filed and shown as On Time.
            Assert.Contains("picker \"Sam Okafor\": On Time", screen);
            Assert.Contains("picker \"Morgan Blake\": No Show", screen);
            // The filed report opens read-only, with every field disabled and no save check.
            Assert.DoesNotContain("greencheck", screen);
        }

        [Fact]
        public async Task TextAllPartnersTextsTheOtherOfficialsPreferringMobileNumbers()
        {
            await using var app = await AppSession.SignedIn();
            app.Tap("2:00 PM | Soccer U16");

            var screen = app.Run("tap Text All Partners");
            // The other two officials' numbers are joined with a comma into one sms link; the
            // signed-in official is left out.
            Assert.Contains("opened: sms:(555) 010-1200,(555) 010-1900\n", screen);

            // A game with no other official opens nothing.
            app.Run("back");
            app.Tap("Softball Adult Co-ed");
            // With no other officials there is no number, so nothing opens.
            Assert.DoesNotContain("opened:", app.Run("tap Text All Partners"));
        }

        [Fact]
        public async Task DirectionsOpenTheSiteAddressUnlessItIsUnknown()
        {
            await using var app = await AppSession.SignedIn();
            app.Tap("Soccer U14 | Northgate Park - Field 2");

            var screen = app.Run("tap 400 Northgate Blvd");
            // The address parts are joined with spaces, and the commas inside them are sent as %2C
            // in the map query.
            Assert.Contains("opened: geo:0,0?q=400 Northgate Blvd Springfield%2C IL 62702\n", screen);

            app.Run("back");
            screen = app.Tap("Softball Adult Men");
            // A game whose address is unknown shows "To be announced" where the address would be,
            // with no directions link before the next official row.
            Assert.Matches(@"Game 3010\n(.+\n)+To be announced\n\[\d+\] Plate:", screen);
        }
    }
}
