/*
 * Destination kinds for a transfer. DebitCard is 0 and so is the default value.
 */
namespace UI.Transfers
{
    public enum TransferDestinationType
    {
        DebitCard,
        BankAccount
    }
}
