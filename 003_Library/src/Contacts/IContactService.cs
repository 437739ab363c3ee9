/*
 * Fetches contact details for a user overview or for a user's own profile, searches contacts by
 * criteria, and lists groups. Its cache can be cleared through ICachedItem.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Library.Common;
using Library.Users;

namespace Library.Contacts
{
	public interface IContactService : ICachedItem
    {
        Task<ContactDetails> GetContactDetails(UserOverview userOverview);
        Task<ContactDetails> GetProfile(User user);
        Task<ContactsSearchResult> SearchContacts(ContactsSearchCriteria searchCriteria);

        Task<IEnumerable<GroupOverview>> GetGroups();
    }
}
