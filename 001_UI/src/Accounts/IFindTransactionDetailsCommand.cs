/*
 * An IAsyncCommand<bool> given its own interface type, adding no members.
 */
using UI.Common.AsyncCommand;

namespace UI.Accounts
{
    public interface IFindTransactionDetailsCommand : IAsyncCommand<bool>
    { }
}
