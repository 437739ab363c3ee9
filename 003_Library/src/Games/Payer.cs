/*
 * A payer is a user overview with an added title string.
 */
using Library.Contacts;
namespace Library.Games
{
    public sealed class Payer : UserOverview
    {
        public string Title { get; set; }
    }
}
