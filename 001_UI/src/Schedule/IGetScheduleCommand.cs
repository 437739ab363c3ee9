/*
 * An IAsyncCommand<bool> whose implementers must also offer a ClearCache method.
 */
using UI.Common.AsyncCommand;

namespace UI.Schedule
{
    public interface IGetScheduleCommand : IAsyncCommand<bool>
    {
        void ClearCache();
    }
}
