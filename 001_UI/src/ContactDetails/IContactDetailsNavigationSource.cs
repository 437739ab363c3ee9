/*
 * A navigable page model that can lead to contact details and exposes the tapped user's overview.
 */
using Library.Contacts;
using UI.Common.Wrappers;

namespace UI.ContactDetails
{
    public interface IContactDetailsNavigationSource : INavigablePageModel
    {
        UserOverview TappedUser { get; }
    }
}
