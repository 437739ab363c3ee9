/*
 * Transfer shape of a block-to-group link, carrying both ids as numbers.
 */
namespace Library.Blocks
{
    public sealed class BlockGroupAssociationDto
    {
        public long BlockId { get; set; }
        public long GroupId { get; set; }
    }
}
