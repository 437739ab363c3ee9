/*
 * Wraps a REST client to fetch contact details, search contacts and list groups, holding the
 * profile and the group list in memory for five minutes each. Each cache pairs a stored value with
 * a nullable timestamp. A missing timestamp, or one at least five minutes old, triggers a new
 * request. ClearCache forces that by nulling both timestamps.
 */
using Library.Common;
using System.Collections.Generic;
using System.Threading.Tasks;
using Library.Users;
using System;

namespace Library.Contacts
{
    public sealed class ContactService : IContactService, ICachedItem
    {
        /// <summary>
        /// Lifetime in minutes shared by the profile cache and the group cache.
        /// </summary>
        private const int CACHE_MINUTES = 5;

        private readonly ICyretixRestClient _restClient;
        private DateTime? _profileTimestamp;
        private ContactDetails _cachedProfile;
        private DateTime? _groupsTimestamp;
        private IEnumerable<GroupOverview> _cachedGroups;

        public ContactService(ICyretixRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<ContactDetails> GetContactDetails(UserOverview userOverview)
        {
            return await GetContactDetails(userOverview.Id);
        }

        public async Task<ContactDetails> GetProfile(User user)
        {
            // Refetches when nothing has been fetched yet or the entry has expired. Fetched at
            // minute 0, it is reused through 4:59 and fetched again from minute 5 on, because the
            // check uses >=. Expiry depends only on time, not on which user is passed.
            if (!_profileTimestamp.HasValue || SystemTime.Now() >= _profileTimestamp.Value.AddMinutes(CACHE_MINUTES))
            {
                _cachedProfile = await GetContactDetails(user.Id);
                // The timestamp is set only after the awaited request returns, so a request that
                // throws leaves the previous value and timestamp in place.
                _profileTimestamp = SystemTime.Now();
            }
            return _cachedProfile;
        }

        public async Task<ContactsSearchResult> SearchContacts(ContactsSearchCriteria searchCriteria)
        {
            return await _restClient.ExecutePost<ContactsSearchCriteria, ContactsSearchRequestDto, ContactsSearchResultDto, ContactsSearchResult>(Constants.Endpoints.SEARCH_USERS, searchCriteria);
        }

        public async Task<IEnumerable<GroupOverview>> GetGroups()
        {
            if (!_groupsTimestamp.HasValue || SystemTime.Now() >= _groupsTimestamp.Value.AddMinutes(CACHE_MINUTES))
            {
                _cachedGroups = await _restClient.ExecuteGetWithNonCyretixResponse<IEnumerable<GroupOverviewDto>, IEnumerable<GroupOverview>>(Constants.Endpoints.GET_GROUPS);
                _groupsTimestamp = SystemTime.Now();
            }
            return _cachedGroups;
        }

        private async Task<ContactDetails> GetContactDetails(string id)
        {
            // Builds the path by appending a slash and the id to the user-details endpoint.
            return await _restClient.ExecuteGet<ContactDetailsDto, ContactDetails>(string.Format(Constants.Endpoints.USER_DETAILS + "/{0}", id));
        }

        public void ClearCache()
        {
            // Only the timestamps are reset. The old values stay until the next call replaces
            // them.
            _profileTimestamp = null;
            _groupsTimestamp = null;
        }
    }
}
