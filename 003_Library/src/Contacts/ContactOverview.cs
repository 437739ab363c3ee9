/*
 * Extends the basic user summary with a profile picture URL and a title.
 */
namespace Library.Contacts
{
    public sealed class ContactOverview : UserOverview
    {
        public string ProfilePictureUrl { get; set; }
        public string Title { get; set; }
    }
}
