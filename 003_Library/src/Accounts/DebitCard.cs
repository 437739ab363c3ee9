namespace Library.Accounts
{
    /// <summary>
    /// Card balance, tagged after fetching with the account it was requested for.
    /// </summary>
    public sealed class DebitCard : IZalroVoMoneyHolder
    {
        /// <summary>
        /// The currently available balance. Pending transactions and holds on the account are already taken into account.
        /// </summary>
        public decimal Balance { get; set; }

        /// <summary>
        /// The debit card belongs to a Payment Account. This is a reference to the account that you will use this card with.
        /// </summary>
        public string ZalroVoAccountNumber { get; set; }
    }
}
