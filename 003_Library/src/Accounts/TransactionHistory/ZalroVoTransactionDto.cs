/*
 * One account transaction as received. Amount, date and direction are nullable, unlike
 * Transaction's Amount and Date, so converting one to a Transaction needs a rule for missing
 * values.
 */
using System;

namespace Library.Accounts.TransactionHistory
{
    public sealed class ZalroVoTransactionDto
    {
        public string TransactionId { get; set; }
		public decimal? Amount { get; set; }
		public string Description { get; set; }
		public DateTime? ExecutionDate { get; set; }
		public DebitCredit? DebitCredit { get; set; }
        public string TransactionType { get; set; }
        public string TransactionStatus { get; set; }
    }
}
