/*
 * Finds the transaction whose id matches the page model's TargetTransactionId and opens its
 * details page. The command argument must be the accounts page model. The code loads the account
 * balances, then fetches each account's history and the debit card history at the same time. It
 * searches the combined transactions and pushes TransactionDetailsPageModel on a match.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Library.Accounts;
using Library.Accounts.TransactionHistory;
using UI.Common.AsyncCommand;
using UI.TransactionDetails;

namespace UI.Accounts
{
    public sealed class FindTransactionDetailsCommand : AsyncCommand<bool>, IFindTransactionDetailsCommand
    {
        /// <summary>
        /// The base class gets a lambda that captures the service; the execute argument is cast to
        /// IAccountsPageModel, so any other argument type throws.
        /// </summary>
        public FindTransactionDetailsCommand(IAccountService accountService) :
            base(o => FindTransactionAsync(o, accountService))
        {
        }

        private static async Task<bool> FindTransactionAsync(object arg, IAccountService accountService)
        {
            var pageModel = (IAccountsPageModel) arg;

            var balances = await accountService.GetAccountBalances(pageModel.RequestForcedRefresh);
            // Materialising once stops balances from being enumerated again, and keeps account
            // order fixed so debit card indexes map back to accounts.
            var accounts = balances as ZalroVoAccount[] ?? balances.ToArray();

            var accountHistoryTasks =
                accounts
                .Select(
                    zalroVoAccount =>
                        accountService.GetAccountHistory(new AccountHistoryRequest
                        {
                            AccountNumber = zalroVoAccount.AccountNumber
                        }))
                .ToList();
            var aggregateAccountHistoryTasks = Task.WhenAll(accountHistoryTasks);
            var debitCardHistoryTask = GetDebitCardHistory(
                accountService,
                accounts,
                pageModel.RequestForcedRefresh);

            // Both groups are awaited before any Result is read, so those reads do not block.
            await Task.WhenAll(aggregateAccountHistoryTasks, debitCardHistoryTask);

            //Flatten transactions and add the debit card history when there is one
            var allTransactions =
                accountHistoryTasks
                    .SelectMany(t => t.Result);

            // GetDebitCardHistory returns null when no account has a debit card balance.
            if (debitCardHistoryTask.Result != null)
            {
                // Union compares Transaction instances by reference, so in practice it appends the
                // debit card history; the search below takes the first match.
                allTransactions = allTransactions.Union(debitCardHistoryTask.Result);
            }

            //Search for transaction
            var transaction = allTransactions
                .FirstOrDefault(t => t.Id == pageModel.TargetTransactionId);

            // When nothing matches, no page is pushed and the command simply finishes.
            if (transaction != null)
            {
                await pageModel.CoreMethods.PushPageModel<TransactionDetailsPageModel>(transaction, false, true);
            }

            // The result is false whether or not a transaction was found.
            return false;
        }

        private static async Task<IEnumerable<Transaction>> GetDebitCardHistory(IAccountService accountService, ZalroVoAccount[] accounts, bool forcedRefresh)
        {
            var debitCardTasks = accounts
                .Select(
                    zalroVoAccount =>
                        accountService.GetDebitCardBalance(
                            new DebitCardBalanceRequest
                            {
                                ZalroVoAccountNumber = zalroVoAccount.AccountNumber
                            }, forcedRefresh))
                .ToList();

            await Task.WhenAll(debitCardTasks);

            // The first non-null balance picks the account; for results [null, card, card] the
            // index is 1, so only the second account's history is requested.
            var debitCardAccountIndex = debitCardTasks
                .Select(t => t.Result)
                .ToList()
                .FindIndex(c => c != null);

            // FindIndex gives -1 when every balance is null.
            if (debitCardAccountIndex >= 0)
            {
                return await accountService.GetDebitCardHistory(new DebitCardHistoryRequest
                {
                    ZalroVoAccountNumber = accounts.ElementAt(debitCardAccountIndex).AccountNumber
                });
            }

            return null;
        }
    }
}
