/*
 * Tests whether a block covers the whole day, and returns an all-day form of a block.
 */
namespace Library.Blocks
{
    public interface IIsBlockAllDayHelper
    {
        bool IsBlockAllDay(BlockOverview blockOverview);
        BlockOverview MakeBlockAllDay(BlockOverview blockOverview);
    }
}
