/*
 * Checks that the inbox merges group announcements and e-mails into one newest-first list, and
 * that an item opens as HTML or as plain text depending on its source.
 */
using System.Threading.Tasks;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Inbox
{
    /// <summary>
    /// The inbox jobs, run through the host stand-in on the backend stand-in's seed: Jordan Reyes has
    /// four announcements and three e-mails, one of them older than a week.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class InboxTests
    {
        [Fact]
        public async Task InboxListsAnnouncementsAndTheWeeksEmailsNewestFirst()
        {
            await using var app = await AppSession.SignedIn();

            var screen = app.Run("menu Inbox");

            // One regex pins the order line by line, alternating announcements and e-mails, with
            // dates left as any digits and slashes.
            Assert.Matches(
                "Metro Youth Soccer \\| [\\d/]+ \\| Spring season kickoff meeting[^\\n]*\\n" +
                "[^\\n]*Dana Whitfield \\| [\\d/]+ \\| Saturday doubleheader \\| Hi all, Saturday's games[^\\n]*\\n" +
                "[^\\n]*Lakeside High School Basketball \\|[^\\n]*\\n" +
                "[^\\n]*Lee Marsh \\| [\\d/]+ \\| Mileage & per diem \\| Mileage for away games is now paid with the game fee & per diem[^\\n]*\\n" +
                "[^\\n]*Riverside Adult Softball \\|[^\\n]*\\n" +
                "[^\\n]*Metro Youth Soccer \\| [\\d/]+ \\| Uniform orders close Friday.", screen);
            // The e-mail older than a week is not listed.
            Assert.DoesNotContain("Old news", screen);
        }

        [Fact]
        public async Task InboxItemShowsHtmlOrTextAndOpensLinksInTheBrowser()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu Inbox");

            var screen = app.Tap("Saturday doubleheader");
            Assert.Contains("== Dana Whitfield ==", screen);
            Assert.Contains("web: Hi all, Saturday's games at Northgate Park", screen);
            screen = app.Run("tap Northgate Park");
            // A link in the HTML body opens in the browser, while the item page stays on screen.
            Assert.Contains("opened: https://fields.example/northgate", screen);
            Assert.Contains("web: Hi all", screen);

            app.Run("back");
            screen = app.Tap("Mileage & per diem");
            Assert.Contains("== Lee Marsh ==", screen);
            Assert.Contains("Mileage for away games is now paid with the game fee & per diem.", screen);
            // A plain-text body is shown as text, without a web view.
            Assert.DoesNotContain("web:", screen);
        }
    }
}
