/*
 * Pushes the transaction details page for the transaction stored in a history page model's
 * TargetTransaction, then reports true; an argument that is not an ITransactionHistoryPageModel
 * makes the cast throw.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.TransactionHistory;

namespace UI.TransactionDetails
{
    public sealed class NavigateToTransactionDetailsCommand : AsyncCommand<bool>, INavigateToTransactionDetailsCommand
    {
        public NavigateToTransactionDetailsCommand() : base(NavigateAsync)
        {
        }

        private static async Task<bool> NavigateAsync(object arg)
        {
            var pageModel = (ITransactionHistoryPageModel)arg;

            // The page push is awaited, so the command's result is only produced once navigation
            // has finished.
            await pageModel.CoreMethods.PushPageModel<TransactionDetailsPageModel>(pageModel.TargetTransaction, false, true);

            return true;
        }
    }
}
