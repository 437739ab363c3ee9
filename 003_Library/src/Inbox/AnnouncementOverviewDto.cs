/*
 * Summary of one announcement, the element type AnnouncementSearchResultDto lists, with group id,
 * post date and truncation flag.
 */
using System;

namespace Library.Inbox
{
    public sealed class AnnouncementOverviewDto
    {
        public string Id { get; set; }
        public string Announcement { get; set; }
        public string GroupId { get; set; }
        public DateTime DatePosted { get; set; }
        public bool IsTruncated { get; set; }
    }
}
