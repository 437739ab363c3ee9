namespace Library.Games
{
    using System.Collections.Generic;

    using Library.Common;

    /// <summary>
    /// Inherits CyretixResponseDto and is mapped to GamesList, GamesList to Games.
    /// </summary>
    public sealed class GamesListDto : CyretixResponseDto
    {
        public IEnumerable<GameOverviewDto> GamesList { get; set; }

    }
}
