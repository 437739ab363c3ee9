/*
 * Response payload listing block entries, inheriting the shared response fields.
 */
using Library.Common;
using System.Collections.Generic;

namespace Library.Blocks
{
    public class BlocksListDto : CyretixResponseDto
    {
        public IEnumerable<BlockOverviewDto> Blocks { get; set; }
    }
}
