/*
 * Response holding a sequence of announcement summaries on top of CyretixResponseDto.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Inbox
{
    public sealed class AnnouncementSearchResultDto : CyretixResponseDto
    {
        public IEnumerable<AnnouncementOverviewDto> Announcements { get; set; }
    }
}
