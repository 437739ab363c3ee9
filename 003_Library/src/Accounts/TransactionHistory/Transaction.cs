/*
 * Business-side transaction that both account history and debit card history return, with type and
 * status kept as plain strings.
 */
using System;

namespace Library.Accounts.TransactionHistory
{
    public sealed class Transaction
    {
		public string Id { get; set; }
		public decimal Amount { get; set; }
		public string Description { get; set; }
		public DateTime Date { get; set; }
		public string Type { get; set; }
		public string Status { get; set; }
    }
}
