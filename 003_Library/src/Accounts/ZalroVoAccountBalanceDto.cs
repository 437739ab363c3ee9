/*
 * Pairs one account number string with its decimal balance, both freely settable.
 */
namespace Library.Accounts
{
    public sealed class ZalroVoAccountBalanceDto
    {
        public string AccountNumber { get; set; }
        public decimal Balance { get; set; }
    }
}
