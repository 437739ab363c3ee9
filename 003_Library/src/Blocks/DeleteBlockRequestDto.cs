/*
 * Wire form of a delete request, carrying the block ids in one string.
 */
namespace Library.Blocks
{
    public sealed class DeleteBlockRequestDto
    {
        public string BlockIds { get; set; }
    }
}
