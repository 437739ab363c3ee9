/*
 * Response DTO that carries a game's contract as a single string.
 */
using Library.Common;

namespace Library.Games
{
    public sealed class GameContractDto : CyretixResponseDto
    {
        public string Contract { get; set; }
    }
}
