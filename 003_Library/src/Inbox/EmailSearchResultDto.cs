/*
 * Response holding a sequence of email summaries on top of CyretixResponseDto.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Inbox
{
    public sealed class EmailSearchResultDto : CyretixResponseDto
    {
        public IEnumerable<EmailOverviewDto> Emails { get; set; }
    }
}
