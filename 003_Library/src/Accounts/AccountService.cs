/*
 * Serves account balances, the debit card balance, account and card transaction history, and
 * transfers. Each one hands the REST client an endpoint constant plus the request, DTO and result
 * types as type parameters. Both balance results are stamped with SystemTime.Now and reused until
 * they expire or the caller forces a refresh. ClearCache resets the stamps so the next balance
 * call goes back to the server, while history and transfers are never cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Library.Accounts.TransactionHistory;
using Library.Accounts.Transfers;
using Library.Common;

namespace Library.Accounts
{
    public sealed class AccountService : IAccountService, ICachedItem
    {
        private readonly ICyretixRestClient _cyretixRestClient;
        private readonly IAnalytics _analytics;

        /// <summary>
        /// Matched inside exception messages in GetDebitCardBalance to recognise the server
        /// reporting an account that has no card.
        /// </summary>
        private const string ARBITER_NO_CARD_ERROR_MESSAGE = "Unknown error - balance info not a number.";

        public AccountService(ICyretixRestClient cyretixRestClient, IAnalytics analytics)
        {
            _cyretixRestClient = cyretixRestClient;
            _analytics = analytics;
        }

        /// <summary>
        /// Shared by both caches: data stored at 10:00 is reloaded on the first call at or after
        /// 10:03, because each getter checks with &gt;=.
        /// </summary>
        private const int CACHE_LIFETIME_MINUTES = 3;

        private DateTime? _accountsCacheTimestamp;
        private IEnumerable<ZalroVoAccount> _cachedAccounts;

        private DateTime? _debitCardCacheTimestamp;
        private DebitCard _cachedDebitCard;
        /// <summary>
        /// The account the cached card was fetched for, so only one account's card is held at a
        /// time.
        /// </summary>
        private string _cachedDebitCardAccountNumber;

        public async Task<IEnumerable<ZalroVoAccount>> GetAccountBalances(bool forceRefresh)
        {
            // The stamp is written only after the await succeeds, so a failed call leaves the
            // previous cache in place.
            if (!_accountsCacheTimestamp.HasValue || (SystemTime.Now() >= _accountsCacheTimestamp.Value.AddMinutes(CACHE_LIFETIME_MINUTES)) || forceRefresh)
            { // load new data from CYRETIX.
                _cachedAccounts = await _cyretixRestClient.ExecuteGet<ZalroVoBalancesDto, IEnumerable<ZalroVoAccount>>(Constants.Endpoints.GET_ACCOUNT_BALANCES);
                _accountsCacheTimestamp = SystemTime.Now();
            }

            return _cachedAccounts;
        }

        public async Task<DebitCard> GetDebitCardBalance(DebitCardBalanceRequest request, bool forceRefresh)
        {
            // Beyond expiry and forceRefresh, a card cached for account "A" is not reused when "B"
            // is requested.
            if (!_debitCardCacheTimestamp.HasValue || (SystemTime.Now() >= _debitCardCacheTimestamp.Value.AddMinutes(CACHE_LIFETIME_MINUTES)) || _cachedDebitCardAccountNumber == null || _cachedDebitCardAccountNumber != request.ZalroVoAccountNumber || forceRefresh)
            {
                DebitCard fromServer; // We will return null if they don't have a card, so we create a new instance instead of mutating the cached one.
                try
                {
                    fromServer = await _cyretixRestClient.ExecuteGet<DebitCardBalanceDto, DebitCard>(Constants.Endpoints.GET_DEBIT_CARD_BALANCE + request.ZalroVoAccountNumber);
                }
                catch (Exception ex)
                {
                    // Either marker in the message means the account has no card, so null is
                    // returned before any cache field is written and the next call asks the server
                    // again. Other failures are rethrown.
                    if (ex.Message.Contains(ARBITER_NO_CARD_ERROR_MESSAGE) || ex.Message.Contains("404"))
                    {
                        // Arbiter's 404 response says an error occurred, but in fact this is just how arbiter indicates "No Debit Card". Fail gracefully.
                        return null;
                    }
                    throw;
                }
                if (fromServer != null)
                {
                    // The balances API does not return the account number we already sent, so after fetching we mark the card as belonging to the account so we can reference it later.
                    fromServer.ZalroVoAccountNumber = request.ZalroVoAccountNumber;
                }

                // A null fromServer is stored like a real card, so the cached null is returned
                // until expiry.
                _cachedDebitCard = fromServer;
                _debitCardCacheTimestamp = SystemTime.Now();
                _cachedDebitCardAccountNumber = request.ZalroVoAccountNumber;
            }

            return _cachedDebitCard;
        }

        public async Task<IEnumerable<Transaction>> GetAccountHistory(AccountHistoryRequest historyRequest)
        {
            var response = await _cyretixRestClient.ExecutePost<AccountHistoryRequest, AccountHistoryRequestDto, ZalroVoAccountHistoryDto, IEnumerable<Transaction>>(
                Constants.Endpoints.GET_ACCOUNT_HISTORY, historyRequest);

            // Transactions without an Id are reported to analytics and dropped instead of failing
            // the request: 10 returned with 2 missing Ids logs 10 and 2, and the result holds 8.
            if (response.Any(t => t.Id == null))
            { // Log this casualty that isn't the end of the world.
                var nullIdCount = response.Count(t => t.Id == null);
                _analytics.LogApiError(Constants.Endpoints.GET_ACCOUNT_HISTORY, "account number: " + historyRequest.AccountNumber, "May not be an error. Nullish transactions in response. Total transactions: " + response.Count() + ", nullish: " + nullIdCount);
            }

            return response.Where(t => t.Id != null);
        }

        public async Task<IEnumerable<Transaction>> GetDebitCardHistory(DebitCardHistoryRequest historyRequest)
        {
            // Unlike account history, transactions with a null Id are not filtered out here.
            return await _cyretixRestClient.ExecutePost<DebitCardHistoryRequest, DebitCardHistoryRequestDto, DebitCardHistoryDto, IEnumerable<Transaction>>(
                Constants.Endpoints.GET_DEBIT_CARD_HISTORY, historyRequest);
        }

        public async Task Transfer(TransferRequest transferRequest)
        {
            if (transferRequest.IsDestinationDebitCard)
            {
                await _cyretixRestClient.ExecutePost<TransferRequest, TransferRequestDto>(Constants.Endpoints.TRANSFER_TO_DEBIT_CARD, transferRequest);
            }
            else
            {
                await _cyretixRestClient.ExecutePost<TransferRequest, TransferRequestDto>(Constants.Endpoints.TRANSFER_TO_BANK_ACCOUNT, transferRequest);
            }
        }

        // Cache management

        public void ClearCache()
        {
            // The cached objects stay in memory, but the null stamps fail both getters' checks, so
            // each getter reloads on its next call.
            _debitCardCacheTimestamp = null;
            _accountsCacheTimestamp = null;
            _cachedDebitCardAccountNumber = null;
        }
    }
}
