/*
 * Request that picks out a single email by Source and Id.
 */
namespace Library.Inbox
{
    public sealed class EmailDetailsRequestDto
    {
        public string Source { get; set; }
        public string Id { get; set; }
    }
}
