/*
 * One debit card transaction as received. Amount, date and direction cannot be null, so a value
 * that is never set reads as 0, DateTime.MinValue or Credit.
 */
using System;

namespace Library.Accounts.TransactionHistory
{
    public sealed class DebitCardTransactionDto
    {
		public decimal Amount { get; set; }
		public DebitCredit TransactionType { get; set; }
		public string Description { get; set; }
		public DateTime Date { get; set; }
		public string ReferenceNumber { get; set; }
		public string TransactionStatus { get; set; }
    }
}
