/*
 * Date range used to look up blocks.
 */
using System;

namespace Library.Blocks
{
    public sealed class BlockSearchCriteria
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
