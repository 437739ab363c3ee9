/*
 * Holds the ZalroVo account number whose debit card history is requested.
 */
namespace Library.Accounts.TransactionHistory
{
    public sealed class DebitCardHistoryRequest
    {
		public string ZalroVoAccountNumber { get; set; }
    }
}
