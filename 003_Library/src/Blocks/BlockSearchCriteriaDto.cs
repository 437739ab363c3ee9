/*
 * Transfer shape of the block search date range.
 */
using System;

namespace Library.Blocks
{
    public sealed class BlockSearchCriteriaDto
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
