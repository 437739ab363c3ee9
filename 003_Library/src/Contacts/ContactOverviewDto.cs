/*
 * Transfer shape of a contact summary: user id, full name, title and a flag for whether a picture
 * exists.
 */
namespace Library.Contacts
{
    public sealed class ContactOverviewDto
    {
        public string UserId { get; set; }
        public bool HasPicture { get; set; }
        public string FullName { get; set; }
        public string Title { get; set; }
    }
}
