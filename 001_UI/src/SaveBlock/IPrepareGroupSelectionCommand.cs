/*
 * Marker interface over IAsyncCommand<bool>; callers depend on this distinct type.
 */
using UI.Common.AsyncCommand;

namespace UI.SaveBlock
{
    public interface IPrepareGroupSelectionCommand : IAsyncCommand<bool>
    { }
}
