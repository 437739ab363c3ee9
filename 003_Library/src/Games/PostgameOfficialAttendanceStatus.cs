/*
 * Attendance outcomes for an official, numbered 11 to 13.
 */
namespace Library.Games
{
    public enum PostgameOfficialAttendanceStatus
    {
        OnTime = 11,
        Late = 12,
        NoShow = 13
    }
}
