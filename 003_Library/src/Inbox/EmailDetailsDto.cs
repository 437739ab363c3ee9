using System;
using Library.Common;

namespace Library.Inbox
{
    /// <summary>
    /// Full email returned by the API, alongside the common response fields.
    /// </summary>
    public sealed class EmailDetailsDto : CyretixResponseDto
    {
        public string Id { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime Date { get; set; }
    }
}
