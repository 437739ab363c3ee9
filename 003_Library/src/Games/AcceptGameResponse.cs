/*
 * Response model carrying the game links that an accept operation returned.
 */
using System.Collections.Generic;

namespace Library.Games
{
    public sealed class AcceptGameResponse
    {
        public IEnumerable<LinkedGameResponse> AcceptedGameLinks { get; set; }
    }
}
