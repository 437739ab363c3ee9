using System;
using System.Linq;
using System.Threading.Tasks;
using Library.Accounts;
using Library.Accounts.TransactionHistory;
using Library.Accounts.Transfers;
using Library.Authentication;
using Library.Blocks;
using Library.Contacts;
using Library.Games;
using Library.Inbox;
using Library.Notifications;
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
        public async Task SignedInOfficialGetsOwnUser()
        {
            await using var api = await ApiSession.SignedIn();

            var user = await api.Users.GetSelf();

            Assert.Equal("U100", user.Id);
            Assert.Equal(ApiSession.Username, user.Username);
            Assert.NotNull(api.Credentials.Stored.RefreshToken);
        }

        [Fact]
        public async Task WrongPasswordIsAnAuthenticationFailure()
        {
            await using var api = await ApiSession.Start();

            await Assert.ThrowsAsync<AuthenticationException>(() => api.Authentication.Authenticate(ApiSession.Username, "wrong"));

            Assert.Contains("authenticationFailure", api.Messages.Sent);
            Assert.False(api.Authentication.CanAttemptRefresh());
        }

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

        [Fact]
        public async Task AcceptingALinkedGameAcceptsTheGamesLinkedToIt()
        {
            await using var api = await ApiSession.SignedIn();
            var details = await api.Games.GetGameDetails(new GameOverview { Id = "G1006" });

            var response = await api.Games.AcceptGame(details);

            Assert.Equal(new[] { "G1006", "G1007" }, response.AcceptedGameLinks.Select(l => l.Id).OrderBy(id => id));
            var games = (await api.Games.GetGames(new GameSearchCriteria { GameFilterType = GameFilterType.All })).Games;
            Assert.Equal(new[] { InvitationStatus.Accepted, InvitationStatus.Accepted },
                games.Where(g => g.Id == "G1006" || g.Id == "G1007").Select(g => g.InvitationStatus));
        }

        [Fact]
        public async Task DeclinedGameLeavesTheSchedule()
        {
            await using var api = await ApiSession.SignedIn();
            var all = new GameSearchCriteria { GameFilterType = GameFilterType.All };
            Assert.Contains((await api.Games.GetGames(all)).Games, g => g.Id == "G1012");
            var details = await api.Games.GetGameDetails(new GameOverview { Id = "G1012" });

            await api.Games.DeclineGame(new DeclineGameRequest { Game = details, DeclineReason = "Out of town" });

            Assert.DoesNotContain((await api.Games.GetGames(all)).Games, g => g.Id == "G1012");
        }

        [Fact]
        public async Task FiledPostgameReportIsStoredAndBecomesReadOnly()
        {
            await using var api = await ApiSession.SignedIn();
            var game = new GameOverview { Id = "G1004" };
            var details = await api.Games.GetGameDetails(game);
            Assert.Equal(PostgameReportPermission.Edit, details.PostgameReport.Permission);
            details.PostgameReport.HomeScore = "54";
            details.PostgameReport.AwayScore = "49";
            details.PostgameReport.Comment = "Good crew";
            details.Officials.Single(o => o.Id == "U106").SelectedStatusIndex = 1;

            await api.Games.FilePostgameReport(details);

            var filed = await api.Games.GetGameDetails(game);
            Assert.Equal(PostgameReportPermission.ReadOnly, filed.PostgameReport.Permission);
            Assert.Equal(("54", "49", "Good crew"), (filed.PostgameReport.HomeScore, filed.PostgameReport.AwayScore, filed.PostgameReport.Comment));
            Assert.Equal(1, filed.Officials.Single(o => o.Id == "U106").SelectedStatusIndex);
            var unreported = (await api.Games.GetGames(new GameSearchCriteria { GameFilterType = GameFilterType.All })).Games;
            Assert.False(unreported.Single(g => g.Id == "G1004").NeedsPostgameReport);
        }

        [Fact]
        public async Task GameDetailsCarryFeesAddressAndTheGroupsContract()
        {
            await using var api = await ApiSession.SignedIn();

            var details = await api.Games.GetGameDetails(new GameOverview { Id = "G1009" });
            var contract = await api.Games.GetGameContract(details);

            Assert.Equal(("101", "SL18", 55m, "400 Northgate Blvd"), (details.GroupId, details.UniqueSlotId, details.TotalFee, details.Address1));
            Assert.True(details.HasContract);
            Assert.Contains("arrive 30 minutes before kickoff", contract);
            Assert.DoesNotContain("contenteditable", contract);
        }

        [Fact]
        public async Task ICalLinkIsBuiltFromTheUser()
        {
            await using var api = await ApiSession.SignedIn();

            var url = await api.Games.GetiCalUrl(await api.Users.GetSelf());

            Assert.EndsWith("/ical/U100.ics", url);
        }

        [Fact]
        public async Task SavedRepeatingBlockIsListedUntilDeleted()
        {
            await using var api = await ApiSession.SignedIn();
            var day = DateTime.Today.AddDays(20);

            var saved = (await api.Blocks.SaveBlock(new SaveBlockRequest
            {
                GroupIds = new[] { "101", "103" },
                StartDate = day,
                StartTime = TimeSpan.FromHours(9),
                EndTime = TimeSpan.FromHours(11),
                IsRepeat = true,
                RepeatThroughDate = day.AddDays(1),
                Note = "Vacation",
                IsFirm = true
            })).Blocks.ToList();

            Assert.Equal(new[] { day.AddHours(9), day.AddDays(1).AddHours(9) }, saved.Select(b => b.StartTime));
            Assert.All(saved, b => Assert.Equal(new[] { "101", "103" }, b.Groups.Select(g => g.GroupId)));
            Assert.Equal(2, (await api.Blocks.GetBlocks()).Blocks.Count(b => b.Note == "Vacation"));

            await api.Blocks.DeleteBlocks(new DeleteBlockRequest { BlockGroupAssociations = saved.SelectMany(b => b.Groups).ToList() });

            Assert.DoesNotContain((await api.Blocks.GetBlocks()).Blocks, b => b.Note == "Vacation");
        }

        [Fact]
        public async Task EditedBlockKeepsItsIdAndLosesTheDeselectedGroup()
        {
            await using var api = await ApiSession.SignedIn();
            var existing = (await api.Blocks.GetBlocks()).Blocks.Single(b => b.Note == "Family wedding");

            var saved = (await api.Blocks.SaveBlock(new SaveBlockRequest
            {
                ExistingBlock = existing,
                GroupIds = new[] { "101" },
                StartDate = existing.StartTime.Date,
                StartTime = TimeSpan.FromHours(10),
                EndTime = TimeSpan.FromHours(14),
                Note = "Wedding brunch"
            })).Blocks.Single();

            Assert.Equal(("501", "101"), (saved.Groups.Single().BlockId, saved.Groups.Single().GroupId));
            var listed = (await api.Blocks.GetBlocks()).Blocks.ToList();
            Assert.DoesNotContain(listed, b => b.Groups.Any(g => g.BlockId == "502"));
            Assert.Equal(existing.StartTime.Date.AddHours(10), listed.Single(b => b.Note == "Wedding brunch").StartTime);
        }

        [Fact]
        public async Task ContactsArePagedAndFilteredByGroupAndTerm()
        {
            await using var api = await ApiSession.SignedIn();

            var first = await api.Contacts.SearchContacts(new ContactsSearchCriteria { PageNumber = 1 });
            var second = await api.Contacts.SearchContacts(new ContactsSearchCriteria { PageNumber = 2 });
            var softball = (await api.Contacts.GetGroups()).Single(g => g.Name == "Riverside Adult Softball");
            var umpires = await api.Contacts.SearchContacts(new ContactsSearchCriteria { Group = softball, QueryText = "umpire", PageNumber = 1 });

            Assert.Equal((13, 10, 3), (first.TotalContacts, first.Contacts.Count(), second.Contacts.Count()));
            Assert.Empty(first.Contacts.Select(c => c.Id).Intersect(second.Contacts.Select(c => c.Id)));
            Assert.EndsWith("/images/profiles/U102.jpg", first.Contacts.Single(c => c.Name == "Casey Lin").ProfilePictureUrl);
            Assert.EndsWith("/images/profiles/silhouette.png", first.Contacts.Single(c => c.Name == "Avery Brooks").ProfilePictureUrl);
            Assert.Equal(new[] { "Avery Brooks", "Jamie Ortiz" }, umpires.Contacts.Select(c => c.Name));
        }

        [Fact]
        public async Task ProfileIsTheSignedInOfficialsContactDetails()
        {
            await using var api = await ApiSession.SignedIn();

            var profile = await api.Contacts.GetProfile(await api.Users.GetSelf());

            Assert.Equal(("U100", "Jordan Reyes", "Springfield"), (profile.Id, profile.Name, profile.City));
            Assert.Equal(new[] { "(555) 010-1100", "(555) 010-1101" }, profile.PhoneNumbers.Select(p => p.Number));
        }

        [Fact]
        public async Task InboxHoldsTheWeeksEmailsAndTheGroupsAnnouncements()
        {
            await using var api = await ApiSession.SignedIn();

            var items = (await api.Inbox.GetInboxItemOverviews()).ToList();
            var email = await api.Inbox.GetInboxItemDetails(items.Single(i => i.Id == "E2"));
            var announcement = await api.Inbox.GetInboxItemDetails(items.Single(i => i.Id == "A2"));

            Assert.Equal(new[] { "E1", "E2" }, items.Where(i => i.Origin == InboxOrigin.Email).Select(i => i.Id).OrderBy(id => id));
            Assert.Equal("Lakeside High School Basketball", items.Single(i => i.Id == "A2").From);
            Assert.Equal(items.OrderByDescending(i => i.Date), items);
            Assert.False(email.IsHtml);
            Assert.Contains("game fee & per diem", email.Message);
            Assert.Equal("Lakeside High School Basketball - Lee Marsh", announcement.From);
        }

        [Fact]
        public async Task TransferToTheDebitCardMovesMoneyAndIsListedOnBoth()
        {
            await using var api = await ApiSession.SignedIn();
            var account = (await api.Accounts.GetAccountBalances(true)).Single();

            await api.Accounts.Transfer(new TransferRequest { AccountNumber = account.AccountNumber, Amount = "45.50", IsDestinationDebitCard = true });

            Assert.Equal(200m, (await api.Accounts.GetAccountBalances(true)).Single().Balance);
            var card = await api.Accounts.GetDebitCardBalance(new DebitCardBalanceRequest { ZalroVoAccountNumber = account.AccountNumber }, true);
            Assert.Equal(105.50m, card.Balance);
            Assert.Equal(-45.50m, (await api.Accounts.GetAccountHistory(new AccountHistoryRequest { AccountNumber = account.AccountNumber })).First().Amount);
            Assert.Equal(45.50m, (await api.Accounts.GetDebitCardHistory(new DebitCardHistoryRequest { ZalroVoAccountNumber = account.AccountNumber })).First().Amount);
        }

        [Fact]
        public async Task TransferAboveTheBalanceIsRefusedWithTheServersMessage()
        {
            await using var api = await ApiSession.SignedIn();

            var error = await Assert.ThrowsAsync<Exception>(() =>
                api.Accounts.Transfer(new TransferRequest { AccountNumber = "ZV-100-01", Amount = "1000", IsDestinationDebitCard = false }));

            Assert.Contains("exceeds the available balance", error.Message);
            Assert.Equal(245.50m, (await api.Accounts.GetAccountBalances(true)).Single().Balance);
        }

        [Fact]
        public async Task AccountWithoutADebitCardHasNoCard()
        {
            await using var api = await ApiSession.Start();
            await api.Authentication.Authenticate("sam.okafor@example.com", "offside456");

            var card = await api.Accounts.GetDebitCardBalance(new DebitCardBalanceRequest { ZalroVoAccountNumber = "ZV-101-01" }, true);

            Assert.Null(card);
        }

        [Fact]
        public async Task SavedNotificationPreferenceIsReadBack()
        {
            await using var api = await ApiSession.SignedIn();
            var settings = await api.Notifications.GetNotificationPreferences();
            Assert.True(settings.GamePaidSetting.IsEnabled);
            settings.GamePaidSetting.IsEnabled = false;

            await api.Notifications.UpdateNotificationSetting(settings.GamePaidSetting);

            Assert.False((await api.Notifications.GetNotificationPreferences()).GamePaidSetting.IsEnabled);
            Assert.True(await api.Notifications.RegisterForPushNotifications(new PushNotificationRegistrationRequest { DeviceId = "d1", FirebaseToken = "t1" }));
        }
    }
}
