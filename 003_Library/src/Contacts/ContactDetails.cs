using System.Collections.Generic;

namespace Library.Contacts
{
    /// <summary>
    /// Full view of one contact or of the signed-in user's own profile; the address lets the page
    /// open it in maps.
    /// </summary>
    public sealed class ContactDetails : UserOverview, IAddressedEntity
    {
        public string Email { get; set; }
        public bool HasPicture { get; set; }
        public string ProfileImageUrl { get; set; }
        public IEnumerable<PhoneNumber> PhoneNumbers { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
    }
}
