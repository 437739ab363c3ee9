/*
 * Defines AutoMapper conversions between the block DTOs and the block model types, in both
 * directions. Most maps copy fields with the same or renamed names, while the save and delete
 * request maps compute their values in the private helpers below. A save request turns separate
 * date, time, all-day and repeat inputs into two full DateTime values. It also rebuilds the
 * block-group link list from the chosen group ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;

namespace Library.Blocks
{
    public sealed class BlocksMapperProfile : Profile
    {
        /// <summary>
        /// Delimiter used to concatenate together multiple
        /// block ids in the string passed to the service
        /// </summary>
        private static readonly string BlockIdSeparator = ",";

        public BlocksMapperProfile()
        {
            CreateMap<BlocksListDto, BlocksList>()
                .ForMember(d => d.Blocks, m => m.MapFrom(s => s.Blocks));

            CreateMap<BlockSearchCriteria, BlockSearchCriteriaDto>()
                .ForMember(d => d.StartDate, m => m.MapFrom(s => s.StartDate))
                .ForMember(d => d.EndDate, m => m.MapFrom(s => s.EndDate));

            CreateMap<BlockOverviewDto, BlockOverview>()
                .ForMember(d => d.StartTime, m => m.MapFrom(s => s.StartTime))
                .ForMember(d => d.EndTime, m => m.MapFrom(s => s.EndTime))
                .ForMember(d => d.Note, m => m.MapFrom(s => s.Note))
                .ForMember(d => d.Groups, m => m.MapFrom(s => s.BlockAndGroupIds))
                .ForMember(d => d.IsFirm, m => m.MapFrom(s => s.Firm))
                .ForMember(d => d.IsReadOnly, m => m.MapFrom(s => s.ReadOnly));

            CreateMap<BlockGroupAssociationDto, BlockGroupAssociation>();

            CreateMap<BlockGroupAssociation, BlockGroupAssociationDto>();

            // A note equal to Constants.EMPTY_NOTE is sent as an empty string, and any other note
            // is passed through unchanged.
            CreateMap<SaveBlockRequest, SaveBlockRequestDto>()
                .ForMember(d => d.Firm, m => m.MapFrom(s => s.IsFirm))
                .ForMember(d => d.Note, m => m.MapFrom(s => s.Note == Constants.EMPTY_NOTE ? "" : s.Note))
                .ForMember(d => d.StartDate, m =>
                {
                    // A function is mapped from because start, end and group links depend on several
                    // source fields at once.
                    m.MapFrom(s => GetStartDate(s));
                })
                .ForMember(d => d.EndDate, m =>
                {
                    m.MapFrom(s => GetEndDate(s));
                })
                .ForMember(d => d.BlockAndGroupIds, m =>
                {
                    // The resolver form gives access to ctx.Mapper, so reused links are copied
                    // through the BlockGroupAssociation map below.
                    m.MapFrom((s, d, _, ctx) => MapExistingGroupAssociationsAndNewAssociations(s, ctx.Mapper));
                });

            CreateMap<DeleteBlockRequest, DeleteBlockRequestDto>()
                .ForMember(d => d.BlockIds, m =>
                {
                    // For a request whose links have block ids 4 and 9 this yields "4,9"; for no
                    // links it yields an empty string.
                    m.MapFrom(s => ConcatenateBlockIds(s));
                });

            // Maps BlockOverview to itself, so a copy can be made with its Groups taken from the
            // source.
            CreateMap<BlockOverview, BlockOverview>()
                .ForMember(d => d.Groups, m => m.MapFrom(s => s.Groups));
        }

        private static string ConcatenateBlockIds(DeleteBlockRequest deleteBlockRequest)
        {
            return string.Join(BlockIdSeparator, from a in deleteBlockRequest.BlockGroupAssociations select a.BlockId);
        }

        /// <summary>
        /// Builds one DTO per entry in GroupIds, in that order, so a repeated id gives a repeated
        /// entry; a null GroupIds throws when the loop starts.
        /// </summary>
        private static IEnumerable<BlockGroupAssociationDto> MapExistingGroupAssociationsAndNewAssociations(SaveBlockRequest saveBlockRequest, IRuntimeMapper mapper)
        {
            List<BlockGroupAssociationDto> blockGroupAssociations = new List<BlockGroupAssociationDto>();

            foreach (var groupId in saveBlockRequest.GroupIds)
            {
                if (saveBlockRequest.ExistingBlock != null &&
                    (from g in saveBlockRequest.ExistingBlock.Groups select g.GroupId).Contains(groupId))
                {
                    // First cannot fail here because the Contains check above matched the same
                    // GroupId.
                    blockGroupAssociations.Add(mapper.Map<BlockGroupAssociation, BlockGroupAssociationDto>(saveBlockRequest.ExistingBlock.Groups.First(g => g.GroupId == groupId)));
                }
                else
                {
                    // A group the block was not yet linked to gets BlockId 0.
                    blockGroupAssociations.Add(new BlockGroupAssociationDto { BlockId = 0, GroupId = Convert.ToInt64(groupId) });
                }
            }

            return blockGroupAssociations;
        }

        /// <summary>
        /// An all-day block starts at BlockAllDayStartTime on StartDate; otherwise StartTime is
        /// used.
        /// </summary>
        private static DateTime GetStartDate(SaveBlockRequest saveBlockRequest)
        {
            return new DateTime(
                    CombineDateAndTimespan(
                        saveBlockRequest.StartDate,
                        saveBlockRequest.IsAllDay ? IsBlockAllDayValueConverterHelper.BlockAllDayStartTime : saveBlockRequest.StartTime
                    ).Ticks
                );
        }

        /// <summary>
        /// A repeating block ends on RepeatThroughDate and any other block ends on StartDate. Both
        /// use BlockAllDayEndTime when all day, or EndTime otherwise.
        /// </summary>
        private static DateTime GetEndDate(SaveBlockRequest saveBlockRequest)
        {
            return new DateTime(
                    CombineDateAndTimespan(
                        saveBlockRequest.IsRepeat ? saveBlockRequest.RepeatThroughDate : saveBlockRequest.StartDate,
                        saveBlockRequest.IsAllDay ? IsBlockAllDayValueConverterHelper.BlockAllDayEndTime : saveBlockRequest.EndTime)
                    .Ticks
                );
        }

        /// <summary>
        /// Only the Hours, Minutes and Seconds parts of the span are kept, so 1.02:30:15.500 on a
        /// date gives 02:30:15 of that date. The Ticks round-trip in the callers yields a DateTime
        /// with Kind Unspecified.
        /// </summary>
        private static DateTime CombineDateAndTimespan(DateTime dateTime, TimeSpan timeSpan)
        {
            return dateTime.Date
                .Add(new TimeSpan(timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds));
        }
    }
}
