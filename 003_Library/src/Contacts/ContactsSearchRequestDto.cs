/*
 * Request shape for contact searches, with a nullable group id, a search term and a page number.
 */
namespace Library.Contacts
{
    public sealed class ContactsSearchRequestDto
    {
        public int PageNumber { get; set; }
        public int? GroupId { get; set; }
        public string SearchTerm { get; set; }
    }
}
