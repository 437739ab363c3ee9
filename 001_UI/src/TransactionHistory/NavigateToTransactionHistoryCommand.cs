/*
 * Pushes the transaction-history page from an accounts page model and hands it the target account
 * as init data. The command always returns true.
 */
using System.Threading.Tasks;
using FreshMvvm;
using UI.Accounts;
using UI.Common.AsyncCommand;

namespace UI.TransactionHistory
{
    // ReSharper disable once ClassNeverInstantiated.Global
    //Object instantiated by IOC
    public sealed class NavigateToTransactionHistoryCommand : AsyncCommand<bool>, INavigateToTransactionHistoryCommand
    {
        public NavigateToTransactionHistoryCommand() : base(NavigateAsync)
        {

        }
		private static async Task<bool> NavigateAsync(object arg)
		{
			// The cast throws if the parameter is not an IAccountsPageModel.
			var pageModel = (IAccountsPageModel)arg;
			await pageModel.CoreMethods.PushPageModel<TransactionHistoryPageModel>(pageModel.TargetAccount);
			return true;
		}
	}
}
