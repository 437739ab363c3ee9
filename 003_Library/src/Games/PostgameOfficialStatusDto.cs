/*
 * Post-game status of one official, sent as an id and a status text.
 */
namespace Library.Games
{
    public sealed class PostgameOfficialStatusDto
    {
        public string OfficialId { get; set; }
        public string Status { get; set; }
    }
}
