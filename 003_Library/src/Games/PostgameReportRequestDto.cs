/*
 * Post-game report submission sends the game id, both scores as strings, each official's status
 * and a comment together in one request body.
 */
using System.Collections.Generic;

namespace Library.Games
{
    public sealed class PostgameReportRequestDto
    {
        public string UniqueGameId { get; set; }
        public string HomeScore { get; set; }
        public string AwayScore { get; set; }
        public IEnumerable<PostgameOfficialStatusDto> Officials { get; set; }
        public string Comment { get; set; }
    }
}
