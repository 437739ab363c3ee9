using System;

namespace Library.Inbox
{
    /// <summary>
    /// Summary row; TruncatedMessage marks Body as holding only part of the text.
    /// </summary>
    public sealed class EmailOverviewDto
    {
        public string Id { get; set; }
        public DateTime Date { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string Source { get; set; }
        public string Body { get; set; }
        public bool TruncatedMessage { get; set; }
    }
}
