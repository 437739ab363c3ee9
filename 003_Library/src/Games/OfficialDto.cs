/*
 * DTO pairing an official's position, id and name with a post-game attendance status.
 */
namespace Library.Games
{
    public sealed class OfficialDto
    {
        public string PositionName { get; set; }
        public string OfficialId { get; set; }
        public string OfficialName { get; set; }
        public PostgameOfficialAttendanceStatus OfficialStatus { get; set; }
    }
}
