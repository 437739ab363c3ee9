/*
 * Instance wrapper that forwards to the static all-day helper, so callers can depend on
 * IIsBlockAllDayHelper instead of the static class.
 */
namespace Library.Blocks
{
    public sealed class IsBlockAllDayHelper : IIsBlockAllDayHelper
    {
        public bool IsBlockAllDay(BlockOverview blockOverview)
        {
            return IsBlockAllDayValueConverterHelper.IsBlockAllDay(blockOverview);
        }

        public BlockOverview MakeBlockAllDay(BlockOverview blockOverview)
        {
            return IsBlockAllDayValueConverterHelper.MakeBlockAllDay(blockOverview);
        }
    }
}
