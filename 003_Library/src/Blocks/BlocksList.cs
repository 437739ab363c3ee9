/*
 * Wraps a sequence of block schedule entries.
 */
using System.Collections.Generic;

namespace Library.Blocks
{
    public sealed class BlocksList
    {
        public IEnumerable<BlockOverview> Blocks { get; set; }
    }
}
