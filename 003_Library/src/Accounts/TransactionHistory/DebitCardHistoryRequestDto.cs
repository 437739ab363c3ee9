/*
 * Debit card history request as sent: the record count is an int, while the dates and the filter
 * are strings.
 */
namespace Library.Accounts.TransactionHistory
{
    public sealed class DebitCardHistoryRequestDto
    {
		public string AccountNumber { get; set; }
		public int NumberOfRecords { get; set; }
		public string FromDate { get; set; }
		public string ToDate { get; set; }
		public string Filter { get; set; }
    }
}
