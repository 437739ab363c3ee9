/*
 * Carries the account number whose linked debit card balance is requested.
 */
namespace Library.Accounts
{
    public sealed class DebitCardBalanceRequest
    {
        public string ZalroVoAccountNumber { get; set; }
    }
}
