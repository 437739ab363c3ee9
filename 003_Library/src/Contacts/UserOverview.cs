/*
 * Base user summary with an id and a name, extended by ContactOverview.
 */
namespace Library.Contacts
{
    public class UserOverview
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
