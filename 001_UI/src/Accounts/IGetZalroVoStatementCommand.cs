/*
 * A separate IAsyncCommand<bool> type that declares nothing beyond the base interface.
 */
using UI.Common.AsyncCommand;

namespace UI.Accounts
{
    public interface IGetZalroVoStatementCommand : IAsyncCommand<bool>
    { }
}
