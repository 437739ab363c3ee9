/*
 * Carries one announcement's full details (poster, text, group and date) on top of
 * CyretixResponseDto.
 */
using System;
using Library.Common;

namespace Library.Inbox
{
    public sealed class AnnouncementDetailsDto : CyretixResponseDto
    {
        public string Id { get; set; }
        public string PostedBy { get; set; }
        public string Announcement { get; set; }
        public string Group { get; set; }
        public DateTime Date { get; set; }
    }
}
