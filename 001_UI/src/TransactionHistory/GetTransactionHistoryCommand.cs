/*
 * Loads the transaction list for the account on a transaction-history page model, calling a
 * different service method depending on the account's runtime type. A ZalroVoAccount is looked up
 * by its account number, and a DebitCard by its ZalroVo account number. The result replaces the
 * page's Transactions with a new collection. The command always returns true.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Library.Accounts;
using Library.Accounts.TransactionHistory;
using UI.Common.AsyncCommand;

namespace UI.TransactionHistory
{
	// ReSharper disable once ClassNeverInstantiated.Global
	//Object instantiated by IOC
	public sealed class GetTransactionHistoryCommand : AsyncCommand<bool>, IGetTransactionHistoryCommand
	{
		public GetTransactionHistoryCommand(IAccountService accountService) : base(o => GetTransactionHistoryAsync(accountService, o))
		{
		}
		private static async Task<bool> GetTransactionHistoryAsync(IAccountService accountService, object arg)
		{
			// The cast throws if the parameter is not an ITransactionHistoryPageModel.
			var pageModel = (ITransactionHistoryPageModel)arg;
			if (pageModel.Account is ZalroVoAccount accountItem)
			{
				pageModel.Transactions = new ObservableCollection<Transaction>(await accountService.GetAccountHistory(new AccountHistoryRequest
				{
					AccountNumber = accountItem.AccountNumber
				}));
			}
			// A separate check rather than an else. If Account matches neither type, Transactions
			// is left unchanged.
			if (pageModel.Account is DebitCard debitCard)
			{
				pageModel.Transactions = new ObservableCollection<Transaction>(await accountService.GetDebitCardHistory(new DebitCardHistoryRequest
				{
					ZalroVoAccountNumber = debitCard.ZalroVoAccountNumber
				}));
			}
			return true;
		}
	}
	}
