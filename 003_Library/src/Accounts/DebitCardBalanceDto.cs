/*
 * Debit card balance response carrying nullable available and current amounts.
 */
using Library.Common;

namespace Library.Accounts
{
    public sealed class DebitCardBalanceDto : CyretixResponseDto
    {
        public decimal? AvailableBalance { get; set; }
        public decimal? CurrentBalance { get; set; }
    }
}
