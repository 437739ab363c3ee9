/*
 * Search input for SearchContacts: a group, free query text and a page number.
 */
namespace Library.Contacts
{
    public sealed class ContactsSearchCriteria
    {
        public GroupOverview Group { get; set; }
        public string QueryText { get; set; }
        public int PageNumber { get; set; }
    }
}
