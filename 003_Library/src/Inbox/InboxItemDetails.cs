using System;

namespace Library.Inbox
{
    /// <summary>
    /// Full text of one email or announcement; IsHtml tells the viewer to render Message as markup.
    /// </summary>
    public sealed class InboxItemDetails
    {
        public string Id { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public bool IsHtml { get; set; }
        public DateTime Date { get; set; }
    }
}
