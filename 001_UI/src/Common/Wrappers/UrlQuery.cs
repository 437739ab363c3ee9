/*
 * Holds a URL, a name and a CanOpen flag as settable properties, with no behaviour.
 */
namespace UI.Common.Wrappers
{
    public sealed class UrlQuery
    {
        public string Url
        {
            get; set;
        }
        public bool CanOpen
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
    }
}
