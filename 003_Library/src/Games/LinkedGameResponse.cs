/*
 * Model of one linked game slot, tying row, group, game, link, slot, position and official
 * identifiers to game and slot status strings, all held as plain strings.
 */
namespace Library.Games
{
    public sealed class LinkedGameResponse
    {
        public string RowId { get; set; }
        public string Id { get; set; }
        public string GroupId { get; set; }
        public string GameId { get; set; }
        public string GameLinkId { get; set; }
        public string GameStatus { get; set; }
        public string SlotStatus { get; set; }
        public string UniqueSlotId { get; set; }
        public string PositionId { get; set; }
        public string OfficialId { get; set; }
    }
}
