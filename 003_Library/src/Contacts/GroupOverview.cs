/*
 * Group as used by callers: an id and a display name.
 */
namespace Library.Contacts
{
    public sealed class GroupOverview
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
