/*
 * Holds the app's compile-time strings: server base addresses and endpoint paths, OAuth form keys
 * and values, message and cache keys, push notification payload keys, map app names and analytics
 * event labels. Every value is a const, so it is copied into each piece of code that uses it. A
 * change takes effect there only after that code is rebuilt.
 */
namespace Library
{
    public static class Constants
    {
        public const string EMPTY_NOTE = "Note (visible to all assigners)";
        /// <summary>
        /// Ends with "Error: ", so the server's error text can be appended directly after it.
        /// </summary>
        public const string SERVER_ERROR_APOLOGY_PREFIX = "We're sorry, a server error has occurred. Please try again later. Error: ";

        /// <summary>
        /// Base addresses only. Every endpoint path below begins with a slash, so a path fits onto
        /// one of these bases without an extra separator.
        /// </summary>
        public static class Bases
        {
            public const string OAUTH_URL = "https://oauth.officiating.example";
            public const string REST_URL = "https://mobileapi.officiating.example";
        }

        public static class Endpoints
        {
            /// <summary>
            /// OAuth paths and REST paths are versioned separately; for example, GET_TOKEN becomes
            /// /v2/token.
            /// </summary>
            public const string OAUTH_VERSION = "/v2/";

            public const string GET_TOKEN = OAUTH_VERSION + "token";

            /// <summary>
            /// Every REST path below is built from this value, so changing it moves all of those
            /// endpoints to another API version at once.
            /// </summary>
            public const string REST_VERSION = "/v3.8/";

            // User
            public const string GET_SELF = REST_VERSION + "user";
            public const string GET_GROUPS = REST_VERSION + "groups";
            public const string SEARCH_USERS = REST_VERSION + "users/getcontacts";
            public const string USER_DETAILS = REST_VERSION + "users/getuser";

            // Debit Card
            public const string GET_ACCOUNT_BALANCES = REST_VERSION + "zalroVo/accountbalances/";
            public const string GET_DEBIT_CARD_BALANCE = REST_VERSION + "zalroVo/debitCardBalance/";
            public const string GET_ACCOUNT_HISTORY = REST_VERSION + "zalroVo/zalroVoTransactionHistory/";
            public const string GET_DEBIT_CARD_HISTORY = REST_VERSION + "zalroVo/debitCardTransactionHistory/";

            // Transfer
            public const string TRANSFER_TO_DEBIT_CARD = REST_VERSION + "zalroVo/transferFundsToDebit/";
            public const string TRANSFER_TO_BANK_ACCOUNT = REST_VERSION + "zalroVo/transferFundsToBankAccount/";

            // Games
            public const string GAME_DETAILS = REST_VERSION + "games/getdetails";
            public const string GAMES_SCHEDULE = REST_VERSION + "games/getschedule";
            public const string ACCEPT_GAME = REST_VERSION + "games/accept";
            public const string DECLINE_GAME = REST_VERSION + "games/decline";
            public const string ICAL = REST_VERSION + "games/geticallink";
            public const string FILE_POSTGAME_REPORT = REST_VERSION + "games/postgame/submit";
            /// <summary>
            /// Part one and part two are joined around a value rather than used alone. Part two has
            /// no version prefix, so for a value X the full path is /v3.8/groups/X/contract.
            /// </summary>
            public const string GET_GAME_CONTRACT_PART_ONE = REST_VERSION + "groups/";
            public const string GET_GAME_CONTRACT_PART_TWO = "/contract";

            // Blocks
            public const string GET_BLOCKS = REST_VERSION + "blocks/getblocks";
            public const string SAVE_BLOCKS = REST_VERSION + "blocks/saveblocks";
            public const string DELETE_BLOCKS = REST_VERSION + "blocks/deleteblocks";

            // Notifications
            public const string UPDATE_DEVICE_INFORMATION = REST_VERSION + "notifications/updatedeviceinformation";
            public const string GET_NOTIFICATION_PREFERENCES = REST_VERSION + "notifications/getPreferences/official";
            public const string UPDATE_NOTIFICATION_PREFERENCE = REST_VERSION + "notifications/savePreference";
            
            // Announcements
            public const string GET_ANNOUNCEMENTS_FOR_ALL_GROUPS = REST_VERSION + "announcements/getAnnouncements/0";
            public const string GET_ANNOUNCEMENT_DETAILS = REST_VERSION + "announcements";

            // Emails
            public const string GET_EMAILS_FOR_ALL_GROUPS = REST_VERSION + "emails/getEmailPreviews/0";
            public const string GET_EMAIL_DETAILS = REST_VERSION + "emails/getEmail";
        }

        /// <summary>
        /// These values pair with OAuthKeys by name. In the OAuth 2 token request, grant_type is
        /// password for a sign-in with a username and password, and refresh_token when a refresh
        /// token is exchanged. That is why REFRESH has the same text as OAuthKeys.REFRESH_TOKEN but
        /// lives in a separate class.
        /// </summary>
        public static class OAuthValues
        {
            public const string REFRESH = "refresh_token";
            public const string CLIENT_ID = "YOUR_CLIENT_ID";
            public const string GRANT_TYPE = "password";
            public const string SCOPE = "mobileapi";
            public const string SECRET = "YOUR_CLIENT_SECRET";
        }

        public static class OAuthKeys
        {
            public const string REFRESH_TOKEN = "refresh_token";
            public const string CLIENT_ID = "client_id";
            public const string GRANT_TYPE = "grant_type";
            public const string PASSWORD = "password";
            public const string SCOPE = "scope";
            public const string SECRET = "client_secret";
            public const string USERNAME = "username";
        }

        /// <summary>
        /// A sender and its subscribers meet only when they pass the same message text, so both
        /// sides should refer to these constants rather than to literal strings.
        /// </summary>
        public static class MessageKeys
        {
            public const string AUTHENTICATION_FAILURE = "authenticationFailure";
	        public const string BIOMETRIC_PASS = "biometricPass";
            public const string APP_SLEEPING = "appSleeping";
        }

        public static class HardCacheKeys
        {
            public const string SCHEDULE = "schedule";
            public const string FILTER = "filter";
            public const string SCHEDULE_LIST_MODE = "scheduleListMode";
            public const string BIOMETRIC_READ_WHEN_FOREGROUND = "foregroundBiometric";
        }

        public static class PushNotificationKeys
        {
            public const string FIREBASE_TOKEN_KEY = "FirebaseToken";
            public const string DEVICE_ID_KEY = "DeviceId";
            public const string NOTIFICATION_TYPE_KEY = "notificationType";
            public const string RESOURCE_ID_KEY = "id";
            public const string TITLE_KEY = "title";
            public const string MESSAGE_KEY = "message";
            public const string NOTIFICATION_ID_TAG_PREFIX = "notification";
            public const string GCM_MESSAGE_ID_KEY = "gcm.message_id";
        }

        public static class UserPreferencesKeys
        {
            public const string PREFERRED_MAPS_APP = "mapPreference";
        }

        public static class UserPreferencesValues
        {
            public const string MAP_PREFERENCE_GOOGLE = "Google Maps";
            public const string MAP_PREFERENCE_WAZE = "Waze";
            public const string MAP_PREFERENCE_APPLE = "Apple Maps";
            public const string MAP_PREFERENCE_CITYMAPPER = "Citymapper";
        }

        public static class LoggerEventTypes
        {
            /// <summary>
            /// The prefix is private, so it appears only inside the labels below. Each label is
            /// this prefix plus a feature name; for example, LOGIN is "User Event: Login".
            /// </summary>
            private const string USER_EVENT_PREFIX = "User Event: ";
            
            public const string ICAL = USER_EVENT_PREFIX + "iCal";
            public const string CONTACTS = USER_EVENT_PREFIX + "Contacts";
            public const string MAP = USER_EVENT_PREFIX + "Map";
            public const string FEEDBACK = USER_EVENT_PREFIX + "Feedback";
            public const string LOGIN = USER_EVENT_PREFIX + "Login";
            public const string BLOCKS = USER_EVENT_PREFIX + "Blocks";
            public const string SCHEDULE = USER_EVENT_PREFIX + "Schedule";
            public const string ZALROVO = USER_EVENT_PREFIX + "ZalroVo";
            public const string NOTIFICATIONS = USER_EVENT_PREFIX + "Notifications";
            public const string FINGERPRINT = USER_EVENT_PREFIX + "Fingerprint";
        }
    }
}
