/*
 * Response envelope, built on CyretixResponseDto, that carries the account transactions returned
 * for a history request.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Accounts.TransactionHistory
{
    public sealed class ZalroVoAccountHistoryDto : CyretixResponseDto
    {
		public IEnumerable<ZalroVoTransactionDto> Transactions { get; set; }
    }
}
