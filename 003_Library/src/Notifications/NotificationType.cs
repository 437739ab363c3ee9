/*
 * Kinds of notification numbered 1 to 7, so 0 matches no kind.
 */
namespace Library.Notifications
{
    public enum NotificationType
    {
        GameChange = 1,
        GamePaid = 2,
        NewGameAssignment = 3,
        GroupAnnouncement = 4,
        GameReminder = 5,
        MassEmail = 6,
        PostGameReportReminder = 7
    }
}
