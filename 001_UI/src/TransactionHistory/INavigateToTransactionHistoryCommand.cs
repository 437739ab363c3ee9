/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.TransactionHistory
{
    public interface INavigateToTransactionHistoryCommand : IAsyncCommand<bool>
    { }
}
