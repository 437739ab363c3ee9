/*
 * Kinds of schedule change. None is first, so it is the enum's default value.
 */
namespace UI.Schedule
{
    public enum ScheduleChangeEventType
    {
        None,
        GameDeclined,
        BlockAdded,
        BlockUpdated,
        BlockDeleted,
        ReportFiled
    }
}
