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

    /// <summary>
    /// Inherits CyretixResponseDto and is mapped to GamesList, GamesList to Games.
    /// </summary>
    public sealed class GamesListDto : CyretixResponseDto
    {
        public IEnumerable<GameOverviewDto> GamesList { get; set; }

    }
}
