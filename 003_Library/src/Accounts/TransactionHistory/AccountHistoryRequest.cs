/*
 * Carries only the account number for an account history lookup.
 */
namespace Library.Accounts.TransactionHistory
{
    public sealed class AccountHistoryRequest
    {
        public string AccountNumber { get; set; }
    }
}
