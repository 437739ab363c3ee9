/*
 * Holds the game overviews that GameService.GetGames returns from the schedule request.
 */
namespace Library.Games
{
    using System.Collections.Generic;

    using AutoMapper;

    using Library.Common;
    using System.Collections;

    public sealed class GamesList
    {
        public IEnumerable<GameOverview> Games { get; set; }
    }
}
