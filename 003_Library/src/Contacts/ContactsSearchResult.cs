/*
 * Search outcome holding contact overviews and a total contact count.
 */
using System.Collections.Generic;

namespace Library.Contacts
{
    public sealed class ContactsSearchResult
    {
        public IEnumerable<ContactOverview> Contacts { get; set; }
        public int TotalContacts { get; set; }
        public ContactsSearchResult()
        {
            // Starting with an empty list keeps Contacts non-null on a new instance.
            Contacts = new List<ContactOverview>();
        }
    }
}
