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

        public NotificationsMapperProfile()
        {
            // These map DTOs to Notification Settings
            CreateMap<NotificationPreferencesDto, NotificationSettings>()
                .ForMember(d => d.GameChangeSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<GameChangeNotificationSetting>(NotificationType.GameChange, s, ctx.Mapper)))
                .ForMember(d => d.GameReminderSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<GameReminderNotificationSetting>(NotificationType.GameReminder, s, ctx.Mapper)))
                .ForMember(d => d.NewGameSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<NewGameAssignmentNotificationSetting>(NotificationType.NewGameAssignment, s, ctx.Mapper)))
                .ForMember(d => d.GroupAnnouncementSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<GroupAnnouncementNotificationSetting>(NotificationType.GroupAnnouncement, s, ctx.Mapper)))
                .ForMember(d => d.GamePaidSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<GamePaidNotificationSetting>(NotificationType.GamePaid, s, ctx.Mapper)))
                .ForMember(d => d.MassEmailSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<MassEmailNotificationSetting>(NotificationType.MassEmail, s, ctx.Mapper)))
                .ForMember(d => d.PostGameReportReminderSetting, m => m.MapFrom((s, d, _, ctx) => GetPreference<PostGameReportReminderNotificationSetting>(NotificationType.PostGameReportReminder, s, ctx.Mapper)))
            ;

            // These map DTOs to specific Notification Settings
            // NOTE: These mappings are only for the preference DTO inside of the Notification Preferences above.
            // If other notification preferences DTOs (eg. used in individual notification settings) need to be 
            // mapped, we can add new mappings specifically for them.
            CreateMap<NotificationPreferenceDto, GameChangeNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            // Each setting type needs its own map because GetPreference maps to the concrete type,
            // not to the NotificationSetting base class.
            CreateMap<NotificationPreferenceDto, GameReminderNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            CreateMap<NotificationPreferenceDto, NewGameAssignmentNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            CreateMap<NotificationPreferenceDto, GroupAnnouncementNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            CreateMap<NotificationPreferenceDto, GamePaidNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            CreateMap<NotificationPreferenceDto, MassEmailNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));
            CreateMap<NotificationPreferenceDto, PostGameReportReminderNotificationSetting>()
                .ForMember(d => d.IsEnabled, m => m.MapFrom(s => s.Enabled));

            // These map individual Notification Settings to DTOs required to save the setting
            // to the web service
            CreateMap<NotificationSetting, NotificationPreferenceUpdateRequestDto>()
                .ForMember(d => d.Enabled, m => m.MapFrom(s => s.IsEnabled))
                .ForMember(d => d.NotificationPreferenceId, m => m.MapFrom(s => s.Id))
                .ForMember(d => d.NotificationType, m => m.MapFrom(s => s.Type.ToString()))
                .ForMember(d => d.UserType, m => m.MapFrom(_ => OFFICIAL_USER_TYPE))
            ;
            // No members are configured here, so properties are matched by name only.
            CreateMap<PushNotificationRegistrationRequest, PushNotificationRegistrationRequestDto>();
        }

        /// <summary>
        /// TPreference picks which of the mappings in the constructor is used for the entry, so every
        /// type passed in needs its own map from NotificationPreferenceDto.
        /// </summary>
        private static TPreference GetPreference<TPreference>(NotificationType type, NotificationPreferencesDto dto, IRuntimeMapper mapper) where TPreference : NotificationSetting
        {
            // Entries are matched by comparing the service's type string with the enum name, so
            // renaming a NotificationType member breaks the match without any error. If several
            // entries share a type, only the first one is used.
            var preference = dto.Preferences.FirstOrDefault(d => d.NotificationType == type.ToString());
            // A type with no matching entry gives null, so the setting for that type on
            // NotificationSettings stays unset. Callers need to handle a missing setting.
            return preference == null ? default (TPreference) : mapper.Map<TPreference>(preference);
        }
    }
}
