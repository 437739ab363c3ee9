/*
 * Search response shape built on the common response type. It carries group contacts, a total
 * count, a profile image URL, an image extension and a silhouette file name.
 */
using Library.Common;
using System.Collections.Generic;

namespace Library.Contacts
{
    public sealed class ContactsSearchResultDto : CyretixResponseDto
    {
        public IEnumerable<ContactOverviewDto> GroupContacts { get; set; }
        public string ProfileImageUrl { get; set; }
        public string ProfileImageExt { get; set; }
        public string SilhouetteFileName { get; set; }
        public int TotalContacts { get; set; }
    }
}
