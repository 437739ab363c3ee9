/*
 * Transfer shape of a block entry with its times, note, flags and numeric block and group id
 * pairs. A new instance starts with an empty id list rather than null.
 */
using System;
using System.Collections.Generic;

namespace Library.Blocks
{
    public sealed class BlockOverviewDto
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public IEnumerable<BlockGroupAssociationDto> BlockAndGroupIds { get; set; }

        public string Note { get; set; }

        public bool ReadOnly { get; set; }
        public bool Firm { get; set; }

        public BlockOverviewDto()
        {
            BlockAndGroupIds = new List<BlockGroupAssociationDto>();
        }
    }
}
