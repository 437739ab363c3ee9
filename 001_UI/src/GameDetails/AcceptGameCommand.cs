namespace UI.GameDetails
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Library.Games;
    using Library.Schedule;

    using UI.Common.AsyncCommand;
    using UI.Schedule;

    public sealed class AcceptGameCommand : AsyncCommand<bool>, IAcceptGameCommand
    {
        public AcceptGameCommand(IGameService gameService) : base((o) => AcceptGameAsync(gameService, o))
        {
        }

        /// <summary>
        /// Accepts the game on the server first, then marks it and any linked games as accepted in
        /// the local models.
        /// </summary>
        private static async Task<bool> AcceptGameAsync(IGameService gameService, object o)
        {
            var pageModel = (IGameDetailsPageModel)o;
            AcceptGameResponse acceptGameResponse = await gameService.AcceptGame(pageModel.GameDetails);

            // Update local cache so the schedule list and the game details page show the right state for the game we just accepted
            // The actual acceptance has already happened against the server via gameService.AcceptGame above (the lines below update the local models)
            pageModel.GameOverview.InvitationStatus = InvitationStatus.Accepted;
            pageModel.GameDetails.InvitationStatus = InvitationStatus.Accepted;
            // A response with linked games reports how many were accepted. Otherwise only the
            // shown game counts.
            if (acceptGameResponse.AcceptedGameLinks.Any())
            {
                // If this was a grouped or linked game, we have to look up the games we just accepted by the linked Ids
                List<string> acceptedLinkedIds = acceptGameResponse.AcceptedGameLinks.Select(l => l.Id).ToList();

                // Iterate schedule to find matching games and update them all
                foreach (ScheduleItemsPerDay day in pageModel.SchedulePageModel.FullSchedule)
                {
                    // ToList makes a copy of the day's items so the loop works on a snapshot while
                    // statuses are set.
                    foreach (IScheduleItem scheduleItem in day.ToList())
                    {
                        if (scheduleItem is GameOverview overview && acceptedLinkedIds.Contains(overview.Id))
                        {
                            overview.InvitationStatus = InvitationStatus.Accepted;
                        }
                    }
                }

                // This counts the linked ids returned by the server, not the schedule items that
                // were matched.
                pageModel.TotalAcceptedGames = acceptedLinkedIds.Count;
            }
            else
            {
                // If the schedule item is not a grouped or linked game, instruct the page to show details about the accepted game
                pageModel.TotalAcceptedGames = 1;
            }

            // Make the schedule list skip its cache and reload from the server the next time it appears
            pageModel.SchedulePageModel.IsRequestingForcedRefresh = true;

            // Toggle the accepted trigger so the view lets the user know their acceptance was a success
            pageModel.GameAcceptedSuccessMessageTrigger = true;

            return true;
        }
    }
}
