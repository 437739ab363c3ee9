/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.GameDetails
{
    public interface INavigateToGameDetailsCommand : IAsyncCommand<bool>
    { }
}
