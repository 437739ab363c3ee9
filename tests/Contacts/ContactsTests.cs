/*
 * Exercises the contacts list, contact profiles and the signed-in user's own profile through
 * app.Run and app.Tap, asserting on the screen text. Search, the group filter and their cancel
 * paths are checked in sequence, so each step starts from the state the step before it left. One
 * test reaches into the live page model on the main thread to check that a second appearance does
 * not duplicate rows. Another stops the server to see how the filter behaves when groups cannot
 * load.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Tests.App;
using Tests.Library;
using UI.Common.CustomElements;
using UI.ContactsList;
using Xamarin.Forms;
using Xunit;

namespace Tests.Contacts
{
    /// <summary>
    /// The contacts jobs, run through the host stand-in on the backend stand-in's seed: Jordan Reyes
    /// sees 13 contacts in three groups, 10 a page.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class ContactsTests
    {
        [Fact]
        public async Task ContactsPageSearchAndFilterByGroup()
        {
            await using var app = await AppSession.SignedIn();

            // Opening Contacts shows the first page of the seeded list.
            var screen = app.Run("menu Contacts");
            Assert.Contains("Avery Brooks | Umpire", screen);
            Assert.Contains("Taylor Nguyen | Basketball Official", screen);

            app.Run("tap magnifyingglass");
            app.Run("type Search basketball");
            // The search narrows the list by name or title; "basketball" keeps the basketball
            // official and drops the umpire.
            screen = app.Run("tap Search");
            Assert.Contains("Riley Chen", screen);
            Assert.DoesNotContain("Avery Brooks", screen);

            app.Run("tap Filter");
            // Adding a group filter on top of the basketball search leaves no matches, so the
            // empty-filter message appears.
            screen = app.Run("answer Riverside Adult Softball");
            Assert.Contains("There are no contacts to show based on your current filter.", screen);

            // Cancel closes the search box and drops the query, but the group filter stays on, so
            // only that group's contacts show and its name stays in the header.
            screen = app.Run("tap Cancel");
            Assert.DoesNotContain("Search by name or title", screen);
            Assert.Contains("Jamie Ortiz | Umpire", screen);
            Assert.DoesNotContain("Riley Chen", screen);
            Assert.Contains("Riverside Adult Softball", screen);

            app.Run("tap Filter");
            // Cancel on the action sheet leaves the current filter as it was.
            Assert.Contains("Riverside Adult Softball", app.Run("answer Cancel"));
            app.Run("tap Filter");
            // Choosing All clears the group filter and brings back every group's contacts.
            screen = app.Run("answer All");
            Assert.Contains("Riley Chen", screen);
            Assert.DoesNotContain("Riverside Adult Softball", screen);
        }

        [Fact]
        public async Task FilterOffersAllWhenTheGroupsDidNotLoad()
        {
            await using var app = await AppSession.SignedIn();
            // With the server stopped the group list cannot load, yet the action sheet must still
            // open and offer All.
            await app.Server.StopAsync();
            app.Run("menu Contacts");

            var screen = app.Run("tap Filter");

            Assert.Contains("-- action sheet: Select group filter: --\nbuttons: [All]  [Cancel]", screen);
        }

        [Fact]
        public async Task ContactDetailsCallTextMailAndMap()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu Contacts");

            var screen = app.Tap("Dana Whitfield");
            Assert.Contains("== Profile ==", screen);
            Assert.Contains("Metro Youth Soccer Office, 9 Park Ave | Springfield, | IL | 62702", screen);
            Assert.Contains("Work: | (555) 010-3000", screen);

            // Each tap on Work opens a choice; Call, Text and Cancel are tried in turn, and only
            // the first two open anything.
            app.Run("tap Work");
            Assert.Contains("opened: tel:(555) 010-3000", app.Run("answer Call"));
            app.Run("tap Work");
            Assert.Contains("opened: sms:(555) 010-3000", app.Run("answer Text"));
            app.Run("tap Work");
            Assert.DoesNotContain("opened:", app.Run("answer Cancel"));
            Assert.Contains("opened: mailto:dana.whitfield@example.com", app.Run("tap dana.whitfield@example.com"));
            // The address parts are joined with spaces, and the commas inside them are sent as %2C
            // in the map query.
            Assert.Contains("opened: geo:0,0?q=Metro Youth Soccer Office%2C 9 Park Ave Springfield%2C IL 62702", app.Run("tap Metro Youth"));

        }

        [Fact]
        public async Task ContactsAppearingAgainListEachContactOnce()
        {
            await using var app = await AppSession.SignedIn();
            ContactsListPageModel contacts = null;
            // The contacts page model is reached through the flyout's sidebar menu on the main
            // thread, because the UI objects belong to that thread.
            MainThread.Invoke(() =>
            {
                var menu = (ListView)((ContentPage)((NavigationPage)((FlyoutPage)Application.Current.MainPage).Flyout).CurrentPage).Content;
                var section = (NavigationPage)menu.ItemsSource.Cast<SidebarNavigationItem>().Single(i => i.Title == "Contacts").Page;
                contacts = (ContactsListPageModel)section.RootPage.BindingContext;
            });

            // The list appears, a contact opens before the rows below the first page come on screen,
            // and the list appears again.
            for (var i = 0; i < 2; i++)
            {
                // PrepareToAppear is called twice, waiting for the main thread to go idle each
                // time, so the second appearance runs after the first load has finished.
                MainThread.Invoke(contacts.PrepareToAppear);
                MainThread.WaitForIdle(TimeSpan.FromSeconds(30));
            }

            // Only the first page of 10 is held, and all 10 Ids differ, so appearing again
            // replaced the rows instead of appending them.
            Assert.Equal(10, contacts.Contacts.Count);
            Assert.Equal(10, contacts.Contacts.Select(c => c.Id).Distinct().Count());
        }

        [Fact]
        public async Task ProfileShowsTheSignedInOfficial()
        {
            // Signs in as a second seeded official to check that the profile page shows the
            // signed-in user, not the default account.
            await using var app = await AppSession.SignedIn("sam.okafor@example.com", "offside456");

            var screen = app.Run("menu Profile");

            Assert.Contains("== Profile ==", screen);
            Assert.Contains("Sam Okafor", screen);
            Assert.Contains("220 Lake Road | Springfield, | IL | 62704", screen);
            Assert.Contains("sam.okafor@example.com", screen);
            Assert.Contains("Mobile: | (555) 010-1200", screen);
        }

        [Fact]
        public async Task ProfilePictureOpensOnlyForAContactWithAPicture()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu Contacts");

            app.Tap("Avery Brooks");
            // A contact without a picture stays on the profile page when the image is tapped.
            Assert.Contains("== Profile ==", app.Run("tap image:"));
            app.Run("back");
            app.Tap("Casey Lin");
            var screen = app.Run("tap image:");

            Assert.Contains("== Casey Lin ==", screen);
            // The picture is served by the local test server, whose port is chosen at start, hence
            // the \d+.
            Assert.Matches("image: http://127.0.0.1:\\d+/images/profiles/U102.jpg", screen);
        }
    }
}
