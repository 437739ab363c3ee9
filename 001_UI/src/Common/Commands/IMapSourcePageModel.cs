/*
 * A navigable page model that carries an addressed entity as its map target, which callers can
 * read and set.
 */
using Library.Contacts;
using UI.Common.Wrappers;

namespace UI.Common.Commands
{
    public interface IMapSourcePageModel : INavigablePageModel
    {
        IAddressedEntity MapTarget { get; set; }
    }
}
