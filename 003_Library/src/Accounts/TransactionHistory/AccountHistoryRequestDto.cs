/*
 * Wire form of a history request, in which page, quantity and filter all travel as strings.
 */
namespace Library.Accounts.TransactionHistory
{
    public sealed class AccountHistoryRequestDto
    {
        public string AccountNumber { get; set; }
        public string Page { get; set; }
        public string Quantity { get; set; }
        public string Filter { get; set; }
    }
}
