/*
 * Access level to a postgame report, from None (1) to Edit (3).
 */
namespace Library.Games
{
    public enum PostgameReportPermission
    {
        None = 1,
        ReadOnly = 2,
        Edit = 3
    }
}
