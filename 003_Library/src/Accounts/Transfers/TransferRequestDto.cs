/*
 * Wire form of a transfer: the amount as a decimal, plus a NoFee flag.
 */
namespace Library.Accounts.Transfers
{
    public sealed class TransferRequestDto
    {
		public string AccountNumber { get; set; }
		public decimal Amount { get; set; }
        public bool NoFee { get; set; }
    }
}
