/*
 * Builds the inbox list by fetching recent emails and group announcements in parallel and merging
 * them newest first, and fetches the full content of one item on demand. The list is cached for
 * five minutes against a UTC timestamp. ClearCache or forceRefresh makes the next list call go
 * back to the server. Announcement senders arrive as group ids and are replaced with group names
 * from the contact service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Library.Common;
using Library.Contacts;
using System.Threading.Tasks;

namespace Library.Inbox
{
    public sealed class InboxService : IInboxService, ICachedItem
    {
        /// <summary>
        /// Cache age before the list is fetched again: a list stamped at time t is reused until t
        /// plus five minutes and refetched after that.
        /// </summary>
        private const int CACHE_LIFETIME_MINUTES = 5;
        /// <summary>
        /// This is a negative day offset, so by default the email search starts seven days before
        /// today.
        /// </summary>
        private const int EMAILS_DAYS_RANGE = -7;

        private const string ARBITER_EMAIL_SEARCH_DATE_FORMAT = "M-d-yyyy";

        private readonly ICyretixRestClient _restClient;
        private readonly IContactService _contactService;

        /// <summary>
        /// Null means there is no valid cache; the list field may still hold old items, but a null
        /// timestamp forces a fetch.
        /// </summary>
        private DateTime? _inboxItemsTimestamp;
        private IEnumerable<InboxItemOverview> _inboxItemsCache;

        public InboxService(ICyretixRestClient restClient, IContactService contactService)
        {
            this._restClient = restClient;
            this._contactService = contactService;
        }

        public Task<IEnumerable<InboxItemOverview>> GetInboxItemOverviews(bool forceRefresh = false)
        {
            return this.GetInboxItemOverviews(EMAILS_DAYS_RANGE, forceRefresh);
        }

        public async Task<IEnumerable<InboxItemOverview>> GetInboxItemOverviews(int emailsDaysRange, bool forceRefresh)
        {
            if (forceRefresh || this._inboxItemsTimestamp == null || this._inboxItemsTimestamp.Value.AddMinutes(CACHE_LIFETIME_MINUTES) < SystemTime.UtcNow())
            {
                // The search window runs from today plus the day offset to tomorrow, so the
                // default covers the last seven days through today; both dates use local time in
                // month-day-year form without leading zeros.
                string emailSearchUrl = Constants.Endpoints.GET_EMAILS_FOR_ALL_GROUPS + "/" + SystemTime.Now().AddDays(emailsDaysRange).ToString(ARBITER_EMAIL_SEARCH_DATE_FORMAT) + "/" + SystemTime.Now().AddDays(1).ToString(ARBITER_EMAIL_SEARCH_DATE_FORMAT);
                var emailsTask = this._restClient.ExecuteGet<EmailSearchResultDto, IEnumerable<InboxItemOverview>>(emailSearchUrl);
                var announcementsTask = this.GetAnnouncements();
                // Both requests run at once; if either one fails, the awaited WhenAll throws and
                // the cache and timestamp stay as they were.
                await Task.WhenAll(announcementsTask, emailsTask);

                // OrderByDescending is deferred, so the stored value is a query that sorts the
                // merged results each time it is enumerated.
                this._inboxItemsCache = announcementsTask.Result.Concat(emailsTask.Result).OrderByDescending(e => e.Date);

                if (announcementsTask.Result.Count() > 1)
                    this._inboxItemsTimestamp = SystemTime.UtcNow();
            }

            return this._inboxItemsCache;
        }

        public async Task<InboxItemDetails> GetInboxItemDetails(InboxItemOverview itemOverview)
        {
            InboxItemDetails result;
            // For email items the whole overview is posted to get the details; any other origin is
            // fetched by its id from the announcement details endpoint.
            if (itemOverview.Origin == InboxOrigin.Email)
                result = await this._restClient.ExecutePost<InboxItemOverview, EmailDetailsRequestDto, EmailDetailsDto, InboxItemDetails>(Constants.Endpoints.GET_EMAIL_DETAILS, itemOverview);
            else
                result = await this._restClient.ExecuteGet<AnnouncementDetailsDto, InboxItemDetails>(Constants.Endpoints.GET_ANNOUNCEMENT_DETAILS + "/" + itemOverview.Id);

            return result;
        }

        public void ClearCache()
        {
            // Only the timestamp is reset; the old list stays, but the next GetInboxItemOverviews
            // call refetches it.
            this._inboxItemsTimestamp = null;
        }

        private async Task<IEnumerable<InboxItemOverview>> GetAnnouncements()
        {
            var announcements = await this._restClient.ExecuteGet<AnnouncementSearchResultDto, IEnumerable<InboxItemOverview>>(Constants.Endpoints.GET_ANNOUNCEMENTS_FOR_ALL_GROUPS);

            var groups = await this._contactService.GetGroups();
            // Using an array means the groups are not enumerated again for each announcement.
            var groupsArray = groups as GroupOverview[] ?? groups.ToArray();
            foreach (var item in announcements)
            {
                // An announcement's From holds a group id; when a matching group exists its name
                // replaces the id, otherwise the id stays.
                var group = groupsArray.FirstOrDefault(g => g.Id == item.From);
                if (group != null)
                    item.From = group.Name;
            }

            return announcements;
        }
    }
}
