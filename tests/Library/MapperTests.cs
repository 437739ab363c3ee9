/*
 * Checks the library's AutoMapper profiles one mapping at a time, using the mapper
 * ApiSession.NewMapper builds. The tests pin the conversions the mappings carry out: string fees
 * summed into a total, unparseable dates becoming null, placeholder ids and addresses being
 * cleared, status indexes turned into codes, picture URLs built from parts, block date ranges
 * widened to whole days, duplicate settings resolved, and inbox text tagged by origin and decoded.
 * Each test builds a DTO or model inline and asserts on the mapped result only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Library.Accounts;
using Library.Accounts.TransactionHistory;
using Library.Blocks;
using Library.Contacts;
using Library.Games;
using Library.Inbox;
using Library.Notifications;
using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// The mapper as the app's composition root builds it, from the Library profiles ApiSession lists.
    /// </summary>
    public class MapperTests
    {
        /// <summary>
        /// Built fresh for each test instance, so no mapping state carries over between tests.
        /// </summary>
        private readonly global::Library.Infrastructure.Mapper _mapper = ApiSession.NewMapper();

        [Fact]
        public void ConfigurationIsValid()
        {
            // Fails if any destination member is left unmapped, or any mapping is mis-set, in any
            // of the listed profiles.
            _mapper.Configuration.AssertConfigurationIsValid();
        }

        [Fact]
        public void GameDetailsSumFeesParseTextAndMapOfficials()
        {
            var details = _mapper.Map<GameDetailsDto, GameDetails>(new GameDetailsDto
            {
                UniqueGameId = "g1", AssignerId = "a1", AssignerName = "Ann", POIName = "League",
                GameFee = "40", TravelFee = "10", Perdiem = "5.50", Distance = "12", PaidDate = "not a date",
                Address1 = "1 Main St", City = "Springfield",
                Slots = new[]
                {
                    new OfficialDto { OfficialId = "o1", OfficialName = "Bo", OfficialStatus = PostgameOfficialAttendanceStatus.Late },
                    new OfficialDto { OfficialId = "0", OfficialName = "Open" },
                },
            });

            // The fees arrive as strings and are parsed and summed: 40 + 10 + 5.50 = 55.50.
            Assert.Equal(55.50m, details.TotalFee);
            Assert.Equal(12, details.Distance);
            // "not a date" cannot be parsed, so PaidDate becomes null instead of throwing.
            Assert.Null(details.PaidDate);
            Assert.Equal("Ann", details.Assigner.Name);
            Assert.Equal("League", details.Payer.Name);
            Assert.Equal("Springfield", details.City);
            // Late maps to index 1, and an official with no status maps to -1.
            Assert.Equal(new[] { 1, -1 }, details.Officials.Select(o => o.SelectedStatusIndex));
            // OfficialId "0" marks an open slot, so its Id and Name come out null.
            Assert.Null(details.Officials.Last().Id);
            Assert.Null(details.Officials.Last().Name);
        }

        [Fact]
        public void GameDetailsWithUnknownAddressClearTheWholeAddress()
        {
            // Address1 "(unknown)" clears every address part, even the parts that were filled in.
            var details = _mapper.Map<GameDetailsDto, GameDetails>(new GameDetailsDto
            {
                Address1 = "(unknown)", Address2 = "Suite 2", City = "Springfield", State = "IL", PostalCode = "62701",
            });

            Assert.Null(details.Address1);
            Assert.Null(details.Address2);
            Assert.Null(details.City);
            Assert.Null(details.State);
            Assert.Null(details.PostalCode);
        }

        [Fact]
        public void PostgameReportSendsPickedStatusesAndOnTimeWhenNothingIsPicked()
        {
            var game = new GameDetails
            {
                Id = "g1",
                Officials = new[]
                {
                    new Official { Id = "o1", SelectedStatusIndex = 2 },
                    new Official { Id = "o2", SelectedStatusIndex = -1 },
                },
            };
            // PostgameReport is already present on a new GameDetails, so the score can be set
            // without creating it.
            game.PostgameReport.HomeScore = "3";

            var request = _mapper.Map<GameDetails, PostgameReportRequestDto>(game);

            Assert.Equal("g1", request.UniqueGameId);
            Assert.Equal("3", request.HomeScore);
            // Index 2 is sent as "13", and the unpicked -1 is sent as "11", the On Time status the
            // test name refers to.
            Assert.Equal(new[] { "13", "11" }, request.Officials.Select(o => o.Status));
        }

        [Fact]
        public void ContactSearchBuildsPictureUrlsAndSendsNumericGroupId()
        {
            var result = _mapper.Map<ContactsSearchResultDto, ContactsSearchResult>(new ContactsSearchResultDto
            {
                IsSuccess = true, ProfileImageUrl = "https://img/u/", ProfileImageExt = ".jpg", SilhouetteFileName = "none.png", TotalContacts = 2,
                GroupContacts = new[]
                {
                    new ContactOverviewDto { UserId = "42", HasPicture = true, FullName = "Al" },
                    new ContactOverviewDto { UserId = "43", HasPicture = false, FullName = "Bea" },
                },
            });
            var request = _mapper.Map<ContactsSearchCriteria, ContactsSearchRequestDto>(
                new ContactsSearchCriteria { Group = new GroupOverview { Id = "7" }, QueryText = "al", PageNumber = 2 });

            Assert.Equal(new[] { "https://img/u/42.jpg", "https://img/u/none.png" }, result.Contacts.Select(c => c.ProfilePictureUrl));
            Assert.Equal(2, result.TotalContacts);
            // The group's string Id "7" is sent as the number 7.
            Assert.Equal(7, request.GroupId);
            Assert.Equal("al", request.SearchTerm);
        }

        [Fact]
        public void SavedAllDayRepeatingBlockSpansWholeDaysAndKeepsExistingGroupLinks()
        {
            var existing = new BlockOverview { Groups = new[] { new BlockGroupAssociation { BlockId = "11", GroupId = "22" } } };
            var request = _mapper.Map<SaveBlockRequest, SaveBlockRequestDto>(new SaveBlockRequest
            {
                ExistingBlock = existing,
                GroupIds = new[] { "22", "33" },
                IsAllDay = true,
                StartTime = new TimeSpan(9, 0, 0),
                EndTime = new TimeSpan(10, 0, 0),
                StartDate = new DateTime(2020, 6, 2),
                IsRepeat = true,
                RepeatThroughDate = new DateTime(2020, 6, 9),
                Note = "Note (visible to all assigners)",
                IsFirm = true,
            });
            var delete = _mapper.Map<DeleteBlockRequest, DeleteBlockRequestDto>(new DeleteBlockRequest
            {
                BlockGroupAssociations = new[] { new BlockGroupAssociation { BlockId = "11" }, new BlockGroupAssociation { BlockId = "12" } },
            });

            // All Day ignores the 9:00 and 10:00 times: the start is midnight of the start date,
            // and, because the block repeats, the end is 23:59 of the repeat-through date.
            Assert.Equal(new DateTime(2020, 6, 2, 0, 0, 0), request.StartDate);
            Assert.Equal(new DateTime(2020, 6, 9, 23, 59, 0), request.EndDate);
            // Group 22 already had block 11, so it keeps that link; the new group 33 gets block 0.
            Assert.Equal(new[] { (11L, 22L), (0L, 33L) }, request.BlockAndGroupIds.Select(a => (a.BlockId, a.GroupId)));
            // A note that equals the field's placeholder text is sent as an empty string.
            Assert.Equal("", request.Note);
            Assert.True(request.Firm);
            // The block Ids of all associations are joined with commas.
            Assert.Equal("11,12", delete.BlockIds);
        }

        [Fact]
        public void NotificationSettingsAreFoundByTypeName()
        {
            var settings = _mapper.Map<NotificationPreferencesDto, NotificationSettings>(new NotificationPreferencesDto
            {
                IsSuccess = true,
                Preferences = new[]
                {
                    new NotificationPreferenceDto { Id = "p1", NotificationType = "GamePaid", Enabled = true },
                    new NotificationPreferenceDto { Id = "p2", NotificationType = "GameChange", Enabled = false },
                    new NotificationPreferenceDto { Id = "p3", NotificationType = "GamePaid", Enabled = false },
                },
            });
            var update = _mapper.Map<NotificationSetting, NotificationPreferenceUpdateRequestDto>(settings.GamePaidSetting);

            // GamePaid appears twice; the first entry, p1 (enabled), wins over p3.
            Assert.Equal("p1", settings.GamePaidSetting.Id);
            Assert.True(settings.GamePaidSetting.IsEnabled);
            Assert.False(settings.GameChangeSetting.IsEnabled);
            // No MassEmail preference was sent, so that setting stays null.
            Assert.Null(settings.MassEmailSetting);
            // The update also carries the user type "official", which comes from the mapping, not
            // from the setting.
            Assert.Equal(("p1", "GamePaid", "official", true), (update.NotificationPreferenceId, update.NotificationType, update.UserType, update.Enabled));
        }

        [Fact]
        public void CardAndAccountTransactionsCarryTheirAmounts()
        {
            var card = _mapper.Map<DebitCardHistoryDto, IEnumerable<Transaction>>(new DebitCardHistoryDto
            {
                IsSuccess = true,
                Transactions = new[] { new DebitCardTransactionDto { Amount = 25.75m, TransactionType = DebitCredit.Debit, ReferenceNumber = "r1" } },
            }).Single();
            var accounts = _mapper.Map<ZalroVoBalancesDto, IEnumerable<ZalroVoAccount>>(new ZalroVoBalancesDto
            {
                IsSuccess = true,
                ZalroVoBalances = new[] { new ZalroVoAccountBalanceDto { AccountNumber = "A1", Balance = 100m } },
            }).Single();

            // The Debit enum value becomes the string "Debit", and ReferenceNumber becomes the
            // transaction's Id.
            Assert.Equal((25.75m, "Debit", "r1"), (card.Amount, card.Type, card.Id));
            Assert.Equal(("A1", 100m), (accounts.AccountNumber, accounts.Balance));
        }

        [Fact]
        public void InboxItemsAreTaggedByOriginAndPlainTextIsDecoded()
        {
            var emails = _mapper.Map<EmailSearchResultDto, IEnumerable<InboxItemOverview>>(new EmailSearchResultDto
            {
                IsSuccess = true,
                Emails = new[] { new EmailOverviewDto { Id = "e1", Source = "s", Body = "Hi", TruncatedMessage = true } },
            }).Single();
            var announcement = _mapper.Map<AnnouncementSearchResultDto, IEnumerable<InboxItemOverview>>(new AnnouncementSearchResultDto
            {
                IsSuccess = true,
                Announcements = new[] { new AnnouncementOverviewDto { Id = "a1", GroupId = "7", Announcement = "Game moved" } },
            }).Single();
            var plain = _mapper.Map<EmailDetailsDto, InboxItemDetails>(new EmailDetailsDto { IsSuccess = true, Body = "Tom &amp; Jerry" });
            var html = _mapper.Map<AnnouncementDetailsDto, InboxItemDetails>(new AnnouncementDetailsDto
            {
                IsSuccess = true, Group = "League", PostedBy = "Ann", Announcement = "<p>Tom &amp; Jerry</p>",
            });

            // The origin is taken from the kind of DTO mapped, not from any field in it.
            Assert.Equal((InboxOrigin.Email, "Hi", true), (emails.Origin, emails.Message, emails.IsTruncated));
            // An announcement's From is its GroupId, here "7".
            Assert.Equal((InboxOrigin.Announcement, "7", "Game moved"), (announcement.Origin, announcement.From, announcement.Message));
            // A plain-text e-mail body has its HTML entities decoded, so "&amp;" becomes "&".
            Assert.Equal((false, "Tom & Jerry"), (plain.IsHtml, plain.Message));
            // An announcement stays raw HTML, and its From joins group and poster as "League -
            // Ann".
            Assert.Equal((true, "<p>Tom &amp; Jerry</p>", "League - Ann"), (html.IsHtml, html.Message, html.From));
        }
    }
}
