/*
 * Copies a fresh game or block onto an existing item of the same kind through the mapper and
 * returns the mapper's result. Mismatched kinds or other item types leave the destination
 * untouched and return it as is.
 */
using Library.Blocks;
using Library.Games;
using Library.Infrastructure;
using Library.Schedule;

namespace UI.Schedule
{
    public class ScheduleUpdateMapper : IScheduleUpdateMapper
    {
        private readonly IMapper _mapper;

        public ScheduleUpdateMapper(IMapper mapper)
        {
            _mapper = mapper;
        }

        public IScheduleItem UpdateScheduleItem(IScheduleItem source, IScheduleItem destination)
        {
            switch (source)
            {
                case GameOverview sourceGame when destination is GameOverview destinationGame:
                    return _mapper.Update(sourceGame, destinationGame);
                case BlockOverview sourceBlock when destination is BlockOverview destinationBlock:
                    return _mapper.Update(sourceBlock, destinationBlock);
                default:
                    return destination;
            }
        }
    }
}
