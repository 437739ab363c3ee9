/*
 * Minimal site contact reference made of an id and a display name.
 */
namespace Library.Games
{
    public sealed class SiteContactDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
