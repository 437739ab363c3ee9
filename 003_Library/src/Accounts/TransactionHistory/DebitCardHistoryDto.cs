/*
 * Response envelope, built on CyretixResponseDto, that carries the debit card transactions the
 * service returns.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Accounts.TransactionHistory
{
	public sealed class DebitCardHistoryDto : CyretixResponseDto
    {
		public IEnumerable<DebitCardTransactionDto> Transactions { get; set; }
    }
}
