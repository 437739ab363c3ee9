/*
 * Builds an AutoMapper mapping from a BlockOverview to a SaveBlockRequest, which is how an
 * existing block is loaded into the editor. The source object itself is placed in ExistingBlock,
 * which makes the save and delete commands treat the request as an edit. Date and times are split
 * out of the overview's start and end values, and the fields the editor fills in are left
 * unmapped.
 */
using AutoMapper;
using Library.Blocks;

namespace UI.SaveBlock
{
    public sealed class SaveBlockMapperProfile : Profile
    {
        public SaveBlockMapperProfile()
        {
            // ExistingBlock gets the whole overview, so any request made by this map counts as an
            // edit of that block.
            CreateMap<BlockOverview, SaveBlockRequest>()
                .ForMember
                (
                    d => d.ExistingBlock, 
                    m => m.MapFrom(s => s)
                )
                .ForMember
                (
                    d => d.StartDate,
                    m => m.MapFrom(s => s.StartTime.Date)
                )
                .ForMember
                (
                    d => d.StartTime,
                    m => m.MapFrom(s => s.StartTime.TimeOfDay)
                )
                .ForMember
                (
                    d => d.EndTime,
                    m => m.MapFrom(s => s.EndTime.TimeOfDay)
                )
                .ForMember
                (
                    d => d.IsAllDay,
                    m => m.MapFrom
                    (
                        s => IsBlockAllDayValueConverterHelper.IsBlockAllDay(s)
                    )
                )
                .ForMember
                (
                    d => d.IsRepeat,
                    m => m.Ignore()
                )
                .ForMember
                (
                    d => d.GroupIds,
                    m => m.Ignore()
                )
                .ForMember
                (
                    d => d.RepeatThroughDate,
                    m => m.Ignore()
                );
        }
    }
}
