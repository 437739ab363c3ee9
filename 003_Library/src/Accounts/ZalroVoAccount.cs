/*
 * Account number and balance, as returned in the GetAccountBalances list.
 */
namespace Library.Accounts
{
    public sealed class ZalroVoAccount : IZalroVoMoneyHolder
    {
        public decimal Balance { get; set; }
        public string AccountNumber { get; set; }
    }
}
