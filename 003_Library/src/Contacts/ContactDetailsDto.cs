/*
 * A flat received shape for one user's contact data: identity, email, a picture flag, postal
 * address parts and any number of phone numbers, plus whatever CyretixResponseDto adds.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Contacts
{
    /// <summary>
    /// One user's details as received; ProfileImageUrl is the complete picture address.
    /// </summary>
    public sealed class ContactDetailsDto : CyretixResponseDto
    {
        public string UserId { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nothing here ties HasPicture to ProfileImageUrl; each is set on its own.
        /// </summary>
        public bool HasPicture { get; set; }
        public string ProfileImageUrl { get; set; }
        public IEnumerable<PhoneNumberDto> PhoneNumbers { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
    }
}
