/*
 * Wraps one setting, a GameFilterType value, as game search criteria.
 */
namespace Library.Games
{
    public sealed class GameSearchCriteria
    {
        public GameFilterType GameFilterType { get; set; }
    }
}
