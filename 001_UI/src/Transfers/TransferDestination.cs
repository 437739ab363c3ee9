/*
 * One transfer destination choice: its kind plus the name and description shown to the user.
 */
using System;

namespace UI.Transfers
{
    public sealed class TransferDestination
    {
        public TransferDestinationType Type { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
