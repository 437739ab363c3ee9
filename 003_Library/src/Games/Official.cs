/*
 * An official is a user overview plus a position name and a selected status index.
 */
using Library.Contacts;

namespace Library.Games
{
    public sealed class Official : UserOverview
    {
        public string Position { get; set; }
        public int SelectedStatusIndex { get; set; }
    }
}
