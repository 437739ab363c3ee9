/*
 * Account balances response; the constructor sets an empty list so the collection starts out
 * non-null.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Accounts
{
    public sealed class ZalroVoBalancesDto : CyretixResponseDto
    {
        public IEnumerable<ZalroVoAccountBalanceDto> ZalroVoBalances { get; set; }

        public ZalroVoBalancesDto()
        {
            ZalroVoBalances = new List<ZalroVoAccountBalanceDto>();
        }
    }
}
