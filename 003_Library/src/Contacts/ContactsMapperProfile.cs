/*
 * Registers AutoMapper conversions between contact, official, group and search DTOs and their
 * app-side models. Attendance statuses are turned into picker positions on the way in and back
 * into enum integers on the way out. Search results get each contact's profile picture URL filled
 * in after mapping, and officials carrying id "0" are blanked as empty slots.
 */
using System;
using System.Linq;
using AutoMapper;
using Library.Games;

namespace Library.Contacts
{
    public sealed class ContactsMapperProfile : Profile
    {
        /// <summary>
        /// All maps are declared in the constructor, so they take effect once this profile is added
        /// to an AutoMapper configuration.
        /// </summary>
        public ContactsMapperProfile()
        {
            // OfficialDto Mappings
            CreateMap<OfficialDto, Official>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.OfficialId))
                .ForMember(d => d.Position, m => m.MapFrom(s => s.PositionName))
                .ForMember(d => d.Name, m => m.MapFrom(s => s.OfficialName))
                .ForMember(d => d.SelectedStatusIndex, m => m.MapFrom(s => AttendanceStatusToPickerIndex(s.OfficialStatus)))
                .AfterMap((s, d) => MarkEmptySlot(d));

            // SiteContactDto Mappings
            CreateMap<SiteContactDto, UserOverview>();

            //// ContactDetailsDto Mappings
            CreateMap<ContactDetailsDto, ContactDetails>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.UserId))
                .ForMember(d => d.Name, m => m.MapFrom(s => s.FullName));

            //// PhoneNumberDto Mappings
            CreateMap<PhoneNumberDto, PhoneNumber>()
                .ForMember(d => d.Number, m => m.MapFrom(s => s.Number.Trim()));

            //// SearchCriteria Mappings
            CreateMap<ContactsSearchCriteria, ContactsSearchRequestDto>()
                .ForMember(d => d.SearchTerm, m => m.MapFrom(s => s.QueryText))
                .ForMember(d => d.GroupId, m => m.MapFrom(s => s.Group != null ? s.Group.Id : null));

            //// SearchResultDto Mappings
            CreateMap<ContactsSearchResultDto, ContactsSearchResult>()
                .ForMember(d => d.Contacts, m => m.MapFrom(s => s.GroupContacts))
                .AfterMap(ConstructProfilePictureUrls);

            //// ContactOverviewDto Mappings
            CreateMap<ContactOverviewDto, ContactOverview>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.UserId))
                .ForMember(d => d.Name, m => m.MapFrom(s => s.FullName))
                .ForMember(d => d.Title, m => m.MapFrom(s => s.Title))
                .ForMember(d => d.ProfilePictureUrl, m => m.Ignore()); // see ConstructProfilePictureUrls

            //// GroupOverviewDto Mappings
            CreateMap<GroupOverviewDto, GroupOverview>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s._id));

            // Reverse of the OfficialDto map: the picker index goes back to the enum's integer
            // value.
            CreateMap<Official, PostgameOfficialStatusDto>()
                .ForMember(d => d.OfficialId, m => m.MapFrom(s => s.Id))
                .ForMember(d => d.Status, m => m.MapFrom(s => PickerIndexToAttendanceStatusEnumIntValue(s.SelectedStatusIndex)));
        }

        /// <summary>
        /// Picker order is 0 OnTime, 1 Late, 2 NoShow; any other status yields -1.
        /// </summary>
        private static int AttendanceStatusToPickerIndex(PostgameOfficialAttendanceStatus status)
        {
            switch (status)
            {
                case PostgameOfficialAttendanceStatus.OnTime:
                    return 0;
                case PostgameOfficialAttendanceStatus.Late:
                    return 1;
                case PostgameOfficialAttendanceStatus.NoShow:
                    return 2;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Any index outside 0–2 maps to OnTime, so -1 from AttendanceStatusToPickerIndex comes
        /// back as OnTime.
        /// </summary>
        private static int PickerIndexToAttendanceStatusEnumIntValue(int index)
        {
            switch (index)
            {
                case 0:
                    return (int) PostgameOfficialAttendanceStatus.OnTime;
                case 1:
                    return (int) PostgameOfficialAttendanceStatus.Late;
                case 2:
                    return (int) PostgameOfficialAttendanceStatus.NoShow;
                default:
                    return (int) PostgameOfficialAttendanceStatus.OnTime;
            }
        }

        /// <summary>
        /// Runs after the member maps, because ProfilePictureUrl is ignored on ContactOverview and
        /// has to be built here from fields that live on the result DTO.
        /// </summary>
        private static void ConstructProfilePictureUrls(ContactsSearchResultDto dto, ContactsSearchResult bo)
        {
            foreach (var contactOverview in bo.Contacts)
            {
                // Example: ProfileImageUrl "base/", Id "42", HasPicture true, ProfileImageExt
                // ".jpg" gives "base/42.jpg"; with HasPicture false it gives "base/" plus
                // SilhouetteFileName. First throws if no GroupContacts entry has this UserId, and
                // with duplicate ids the earliest entry wins.
                contactOverview.ProfilePictureUrl =
                    dto.ProfileImageUrl +
                    (dto.GroupContacts.First(d => d.UserId == contactOverview.Id).HasPicture
                        ? contactOverview.Id + dto.ProfileImageExt
                        : dto.SilhouetteFileName);
            }
        }

        private static void MarkEmptySlot(UserOverview user)
        {
            // Only the id "0" is treated as an empty slot; every other id is left unchanged.
            if (user.Id != "0") return;

            user.Id = null;
            user.Name = null;
        }
    }
}
