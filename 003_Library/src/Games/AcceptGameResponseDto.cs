/*
 * Wire-format counterpart of the accept result, extending the shared response DTO.
 */
using System.Collections.Generic;

using Library.Common;

namespace Library.Games
{
    public sealed class AcceptGameResponseDto : CyretixResponseDto
    {
        public IEnumerable<LinkedGameResponseDto> AcceptedGameLinks { get; set; }
    }
}
