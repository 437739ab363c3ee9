/*
 * Wire shape of a block save: absolute start and end times, the block and group id pairs, the note
 * and the firm flag.
 */
using System;
using System.Collections.Generic;

namespace Library.Blocks
{
    public sealed class SaveBlockRequestDto
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public IEnumerable<BlockGroupAssociationDto> BlockAndGroupIds { get; set; }
        public string Note { get; set; }
        public bool Firm { get; set; }
    }
}
