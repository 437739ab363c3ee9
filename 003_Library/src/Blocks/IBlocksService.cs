/*
 * Loads, saves and deletes blocks; a save returns the updated BlocksList.
 */
using System.Threading.Tasks;
using Library.Common;

namespace Library.Blocks
{
    public interface IBlocksService
    {
        Task<BlocksList> GetBlocks();
		Task<BlocksList> SaveBlock(SaveBlockRequest saveBlockRequest);
		Task DeleteBlocks(DeleteBlockRequest deleteBlockRequest);
    }
}
