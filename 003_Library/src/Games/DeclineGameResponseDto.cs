/*
 * Decline response that adds no fields to the shared response DTO.
 */
using Library.Common;

namespace Library.Games
{
    public sealed class DeclineGameResponseDto : CyretixResponseDto
    {
    }
}
