/*
 * Marker interface over IAsyncCommand<bool>; callers depend on this distinct type.
 */
using UI.Common.AsyncCommand;

namespace UI.GameContract
{
    public interface INavigateToGameContractCommand : IAsyncCommand<bool>
    { }
}
