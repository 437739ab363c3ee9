/*
 * Pairs a sequence of ZalroVoAccount with one DebitCard as two settable properties.
 */
using System.Collections.Generic;
using Library.Accounts;

namespace UI.Accounts
{
    public sealed class ZalroVoStatement
    {
        public IEnumerable<ZalroVoAccount> Accounts { get; set; }

        public DebitCard DebitCard { get; set; }
    }
}
