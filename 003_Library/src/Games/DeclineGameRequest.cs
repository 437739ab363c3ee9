/*
 * Model for declining a game: which game it is and the reason given.
 */
namespace Library.Games
{
    public sealed class DeclineGameRequest
    {
        public GameDetails Game { get; set; }
        public string DeclineReason { get; set; }
    }
}
