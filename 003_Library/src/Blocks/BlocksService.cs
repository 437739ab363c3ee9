/*
 * Block scheduling calls made over the injected REST client: fetching blocks in a fixed date
 * window, saving a block and deleting block-group links. The generic arguments of each ExecutePost
 * name the domain and DTO types for the request and, where present, for the response. Saving an
 * existing block takes two requests in order: first it deletes the group links that the edit
 * drops, then it posts the save, which returns the updated block list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Library.Common;

namespace Library.Blocks
{
    public sealed class BlocksService : IBlocksService
    {
        private readonly ICyretixRestClient _restClient;

        public BlocksService(ICyretixRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<BlocksList> GetBlocks()
        {
            var criteria = new BlockSearchCriteria
            {
                StartDate = SystemTime.UtcNow().AddDays(-30),
                EndDate = new DateTime(2100, 01, 01)
            };

            return await _restClient.ExecutePost
                <BlockSearchCriteria, BlockSearchCriteriaDto, BlocksListDto, BlocksList>(
                    Constants.Endpoints.GET_BLOCKS,
                    criteria);
        }

        public async Task<BlocksList> SaveBlock(SaveBlockRequest saveBlockRequest)
        {
            if (saveBlockRequest.ExistingBlock != null)
            {
                // Finds groups the block was linked to that are no longer in GroupIds. For
                // example, existing groups A, B and C with GroupIds B and C leave only A to
                // delete. ToList fixes the set before the request is built.
                IEnumerable<BlockGroupAssociation> groupsToRemove = saveBlockRequest.ExistingBlock.Groups
                                                                                    .Where(blockGroupAssociation =>
                                                                                        !saveBlockRequest.GroupIds.Contains(blockGroupAssociation.GroupId))
                                                                                    .ToList();
                var deleteBlockRequest = new DeleteBlockRequest {BlockGroupAssociations = groupsToRemove};
                // Awaited before the save, so if this request throws the save is never posted; it
                // is sent even when no group was removed.
                await _restClient.ExecutePost<DeleteBlockRequest, DeleteBlockRequestDto>(Constants.Endpoints.DELETE_BLOCKS, deleteBlockRequest);
            }

            // New blocks skip the delete and come straight here.
            return await _restClient.ExecutePost
                <SaveBlockRequest, SaveBlockRequestDto, BlocksListDto, BlocksList>(Constants.Endpoints.SAVE_BLOCKS,
                                                                                    saveBlockRequest);
        }

        public async Task DeleteBlocks(DeleteBlockRequest deleteBlockRequest)
        {
            await
                _restClient.ExecutePost<DeleteBlockRequest, DeleteBlockRequestDto>(Constants.Endpoints.DELETE_BLOCKS,
                                                                                    deleteBlockRequest);
        }
    }
}
