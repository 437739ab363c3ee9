/*
 * Checks the settings pages against the backend's seeded preferences. The notification switches
 * show and save the signed-in official's choices, and the feedback, privacy and iCal help entries
 * open their pages.
 */
using System.Threading.Tasks;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Settings
{
    /// <summary>
    /// The settings jobs, run through the host stand-in on the backend stand-in's seed: Jordan Reyes
    /// has all seven notification preferences, Group Announcements and Mass Emails off.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class SettingsTests
    {
        [Fact]
        public async Task NotificationSwitchesShowTheBackendsPreferencesAndAToggleIsSaved()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu Settings");

            var screen = app.Run("tap Push Notifications");
            Assert.Contains("switch \"New Games\": on", screen);
            Assert.Contains("switch \"Game Changes\": on", screen);
            Assert.Contains("switch \"Game Reminders\": on", screen);
            Assert.Contains("switch \"Payments\": on", screen);
            Assert.Contains("switch \"Group Announcements\": off", screen);
            Assert.Contains("switch \"Mass Emails\": off", screen);
            Assert.Contains("switch \"Postgame Report Reminders\": on", screen);
            // The switches load from the backend without error, so no apology notice appears.
            Assert.DoesNotContain("We're sorry", screen);

            app.Run("toggle Payments");
            app.Run("toggle Mass Emails");
            // Leaving and reopening the page shows the saved values: Payments and Mass Emails are
            // flipped, and the untouched New Games stays on.
            app.Run("back");
            screen = app.Run("tap Push Notifications");
            Assert.Contains("switch \"Payments\": off", screen);
            Assert.Contains("switch \"Mass Emails\": on", screen);
            Assert.Contains("switch \"New Games\": on", screen);
            Assert.DoesNotContain("We're sorry", screen);
        }

        [Fact]
        public async Task FeedbackPrivacyPolicyAndICalHelpOpenTheirAddresses()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu Settings");

            // Feedback and Privacy Policy open their addresses directly, while the iCal entry
            // first opens its own page, whose help button opens the article.
            Assert.Contains("opened: https://feedback.example/", app.Run("tap Feedback"));
            Assert.Contains("opened: http://www.refereeapp.example/privacy-policy/", app.Run("tap Privacy Policy"));
            var screen = app.Run("tap Get iCal Feed");
            Assert.Contains("== iCal Feed ==", screen);
            Assert.Contains("opened: https://support.example/officials/s/article/Subscribing-to-a-Calendar-Feed", app.Run("tap Open SelvoBex Help"));
        }
    }
}
