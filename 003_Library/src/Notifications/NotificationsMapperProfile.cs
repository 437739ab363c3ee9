using System;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;

namespace Library.Notifications
{
    /// <summary>
    /// Mapper profile for Notifications service module.
    /// </summary>
    public sealed class NotificationsMapperProfile : Profile
    {
        /// <summary>
        /// Every update request is sent with this user type, whatever setting it comes from.
        /// </summary>
        private const string OFFICIAL_USER_TYPE = "official";

        protected override void Configure()
        {
            // The maps are registered on the static Mapper rather than on this profile, so they
            // take effect globally when Configure runs.
            base.Configure();

            // These map DTOs to Notification Settings
            Mapper.CreateMap<NotificationPreferencesDto, NotificationSettings>()
                .ForMember(d => d.GameChangeSetting, m => m.ResolveUsing(s => GetPreference<GameChangeNotificationSetting>(Notifications.NotificationType.GameChange, s)))
                .ForMember(d => d.GameReminderSetting, m => m.ResolveUsing(s => GetPreference<GameReminderNotificationSetting>(Notifications.NotificationType.GameReminder, s)))
                .ForMember(d => d.NewGameSetting, m => m.ResolveUsing(s => GetPreference<NewGameAssignmentNotificationSetting>(Notifications.NotificationType.NewGameAssignment, s)))
                .ForMember(d => d.GroupAnnouncementSetting, m => m.ResolveUsing(s => GetPreference<GroupAnnouncementNotificationSetting>(Notifications.NotificationType.GroupAnnouncement, s)))
                .ForMember(d => d.GamePaidSetting, m => m.ResolveUsing(s => GetPreference<GamePaidNotificationSetting>(Notifications.NotificationType.GamePaid, s)))
                .ForMember(d => d.MassEmailSetting, m => m.ResolveUsing(s => GetPreference<MassEmailNotificationSetting>(Notifications.NotificationType.MassEmail, s)))
                .ForMember(d => d.PostGameReportReminderSetting, m => m.ResolveUsing(s => GetPreference<PostGameReportReminderNotificationSetting>(Notifications.NotificationType.PostGameReportReminder, s)))
            ;

            // These map DTOs to specific Notification Settings
            // NOTE: These mappings are only for the preference DTO inside of the Notification Preferences above.
            // If other notification preferences DTOs (eg. used in individual notification settings) need to be 
            // mapped, we can add new mappings specifically for them.
            Mapper.CreateMap<NotificationPreferenceDto, GameChangeNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            // Each setting type needs its own map because GetPreference maps to the concrete type,
            // not to the NotificationSetting base class.
            Mapper.CreateMap<NotificationPreferenceDto, GameReminderNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            Mapper.CreateMap<NotificationPreferenceDto, NewGameAssignmentNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            Mapper.CreateMap<NotificationPreferenceDto, GroupAnnouncementNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            Mapper.CreateMap<NotificationPreferenceDto, GamePaidNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            Mapper.CreateMap<NotificationPreferenceDto, MassEmailNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            Mapper.CreateMap<NotificationPreferenceDto, PostGameReportReminderNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));

            // These map individual Notification Settings to DTOs required to save the setting
            // to the web service
            Mapper.CreateMap<NotificationSetting, NotificationPreferenceUpdateRequestDto>()
                .ForMember(d => d.Enabled, m => m.MapFrom(s => s.IsEnabled))
                .ForMember(d => d.NotificationPreferenceId, m => m.MapFrom(s => s.Id))
                .ForMember(d => d.NotificationType, m => m.MapFrom(s => s.Type.ToString()))
                .ForMember(d => d.UserType, m => m.UseValue(OFFICIAL_USER_TYPE))
            ;
            // No members are configured here, so properties are matched by name only.
            Mapper.CreateMap<PushNotificationRegistrationRequest, PushNotificationRegistrationRequestDto>();
        }

        /// <summary>
        /// TPreference picks which of the mappings below is used for the entry, so every type
        /// passed in needs its own map from NotificationPreferenceDto.
        /// </summary>
        private static NotificationSetting GetPreference<TPreference>(NotificationType type, NotificationPreferencesDto dto) where TPreference : NotificationSetting
        {
            // Entries are matched by comparing the service's type string with the enum name, so
            // renaming a NotificationType member breaks the match without any error. If several
            // entries share a type, only the first one is used.
            var update = dto.Preferences.FirstOrDefault(d => d.NotificationType == type.ToString());
            // A type with no matching entry gives null, so the setting for that type on
            // NotificationSettings stays unset. Callers need to handle a missing setting.
            return update == null ? default (TPreference) : Mapper.Map<TPreference>(update);
        }
    }
}
