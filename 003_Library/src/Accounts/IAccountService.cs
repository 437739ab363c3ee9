/*
 * Declares the asynchronous account operations: balances for the accounts and for a debit card,
 * transaction history for each, and fund transfers. The two balance calls take a forceRefresh
 * flag, and ClearCache comes from ICachedItem.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Library.Accounts.Transfers;
using Library.Accounts.TransactionHistory;
using Library.Common;


namespace Library.Accounts
{
	public interface IAccountService : ICachedItem
    {
		Task<IEnumerable<ZalroVoAccount>> GetAccountBalances(bool forceRefresh);
		Task<DebitCard> GetDebitCardBalance(DebitCardBalanceRequest request, bool forceRefresh);
		Task<IEnumerable<Transaction>> GetAccountHistory(AccountHistoryRequest historyRequest);
        Task<IEnumerable<Transaction>> GetDebitCardHistory(DebitCardHistoryRequest historyRequest);
        Task Transfer(TransferRequest transferRequest);
    }
}
