/*
 * Contact details page model: the details, the contact overview and the tapped phone number,
 * usable as a map source. ContactDetails is fully qualified because, inside UI.ContactDetails, the
 * bare name means this namespace.
 */
using Library.Contacts;
using UI.Common.Commands;
using UI.Common.Wrappers;

namespace UI.ContactDetails
{
    public interface IContactDetailsPageModel : IMapSourcePageModel
    {
        Library.Contacts.ContactDetails ContactDetails { get; set; }
        UserOverview ContactOverview { get; }
        PhoneNumber TappedPhoneNumber { get; }
    }
}
