/*
 * Chooses which root page the app shows: a login navigation stack, a master-detail menu, or a
 * biometric blocker stack. The constructor builds all three once, subscribes to the biometric pass
 * message and then picks a root through SetMainPage, which opens the menu only when the
 * authentication service can attempt a refresh. The sleep and resume handlers mark the app as
 * running or not and may put the blocker in front. On start and resume, WakeUp replays stored
 * sidebar notifications into the menu. A tapped notification is kept in a store, and the menu
 * routes it once it becomes the root.
 */
using System;
using Library;
using Library.Authentication;
using Library.Common;
using UI.Common.CustomElements;
using UI.Common.Infrastructure;
using UI.Common.Wrappers;
using UI.ContactDetails;
using UI.ContactsList;
using UI.Login;
using UI.Notifications;
using UI.Schedule;
using UI.Settings;
using Xamarin.Forms;

namespace UI
{
    public sealed partial class CyretixApp : Application
    {
        public static bool IsLaunchingFromHomeOrLock { get; set; }

        /// <summary>
        /// Set true in WakeUp on start and resume and false in OnSleep, and static so it can be
        /// read without the app instance.
        /// </summary>
        public static bool IsRunning { get; set; }
        
        private readonly IAuthenticationService _authenticationService;
        private readonly IPushNotificationRegistrationManager _notificationRegistrationManager;
        private readonly Library.Common.IMessagingCenter _messagingCenter;
        /// <summary>
        /// Holds a tapped notification until the menu becomes the root and
        /// SetMainPageToMasterDetail finds it there.
        /// </summary>
        private readonly ITappedNotificationStore _tappedNotificationStore;
        private readonly ISidebarNotificationStore _sidebarNotificationStore;

        private const string SCHEDULE_PAGE_NAME = "Schedule";
        private const string ACCOUNTS_PAGE_NAME = "ZalroVo";
        private const string INBOX_PAGE_NAME = "Inbox";
        private const string CONTACTS_PAGE_NAME = "Contacts";
        private const string PROFILE_PAGE_NAME = "Profile";
        private const string SETTINGS_PAGE_NAME = "Settings";

        /// <summary>
        /// The root containers are created once and reused, so checks such as MainPage !=
        /// _loginPage compare by reference and always mean the same instance.
        /// </summary>
        private readonly FreshMvvm.FreshNavigationContainer _loginPage;
        private readonly CyretixMasterDetailContainer _masterDetail;
        private readonly FreshMvvm.FreshNavigationContainer _biometricPage;
        private readonly IHardCacheWrapper _hardCache;
        private readonly IAnalytics _analytics;
        
        /// <summary>
        /// Set by OnSleep and cleared by OnResume when the biometric flag is off, and by
        /// NotificationTapped, so the current menu page is refreshed only on a plain resume after a
        /// sleep.
        /// </summary>
        private bool _isPrepareToAppearNeeded;

        public CyretixApp(ITappedNotificationStore tappedNotificationStore, ISidebarNotificationStore sidebarNotificationStore, IAuthenticationService authenticationService, IPushNotificationRegistrationManager notificationRegistrationManager, Library.Common.IMessagingCenter messagingCenter, IHardCacheWrapper hardCache, IAnalytics analytics)
        {
            _authenticationService = authenticationService;
            _notificationRegistrationManager = notificationRegistrationManager;
            _messagingCenter = messagingCenter;
            _tappedNotificationStore = tappedNotificationStore;
            _sidebarNotificationStore = sidebarNotificationStore;
            _hardCache = hardCache;

            _analytics = analytics;
            try
            {
                InitializeComponent();
                // The menu and both stacks must exist before the subscription and SetMainPage,
                // because both of them assign one of these fields to MainPage.
                _masterDetail = CreateMasterDetailPage();
                _loginPage =
                    new FreshMvvm.FreshNavigationContainer(FreshMvvm.FreshPageModelResolver.ResolvePageModel<LoginPageModel>(),
                        NavigationServiceNames.LoginNavigation);
                _biometricPage =
                    new FreshMvvm.FreshNavigationContainer(FreshMvvm.FreshPageModelResolver.ResolvePageModel<BiometricBlockerPageModel>(),
                        NavigationServiceNames.BiometricBlocker);
                 
                _messagingCenter.Subscribe<object>(this, Constants.MessageKeys.BIOMETRIC_PASS, SetMainPageToMasterDetail);
                
                SetMainPage();
            }
            catch (Exception ex)
            {
                // The crash is logged and then rethrown with a bare throw, so startup still fails
                // with the original stack trace.
                _analytics.LogStartupCrash(ex);
                throw;
            }
        }

        /// <summary>
        /// The argument is ignored, and SetMainPage calls this with null.
        /// </summary>
        private void SetMainPageToMasterDetail(object obj)
        {
            MainPage = _masterDetail;

            if (_tappedNotificationStore.HasNotification())
            {
                // This runs on both routes to the menu, a refreshable session or a biometric pass,
                // so a stored tap is handled whichever route is taken.
                _masterDetail.RedirectForTappedPushNotification(null, null);
            }
        }

        protected override void OnStart()
        {
            WakeUp();
        }
        
        protected override void OnSleep()
        {
            // The message goes out before the running and refresh flags change.
            _messagingCenter.Send(this, Constants.MessageKeys.APP_SLEEPING);
            IsRunning = false;
            _isPrepareToAppearNeeded = true;

            // With the flag set, the blocker is swapped in while backgrounded, so the task
            // switcher snapshot and the first resumed frame never show the menu. Leaving comes
            // only through the "biometricPass" message. The login page stays: a pass would show the
            // menu without a session.
            if(MainPage != _loginPage && _hardCache.LoadOrDefault<bool>(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, false))
            {
                MainPage = _biometricPage;
            }
        }

        protected override void OnResume()
        {
            WakeUp();
            // A missing cache key loads as false, so the blocker logic stays off until the flag
            // has been stored.
            if(!_hardCache.LoadOrDefault<bool>(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, false))
            {
                // For example, on a first start no refresh happens, while after sleep and resume
                // the menu's current page is refreshed once before the flag is cleared.
                if (MainPage == _masterDetail && _isPrepareToAppearNeeded)
                {
                    _masterDetail.CallPrepareToAppearOnCurrentPage();
                }

                // Cleared even when login is the root, so a later resume does not refresh a page
                // on the strength of an older sleep.
                _isPrepareToAppearNeeded = false;
            }
            else
            {
                // Only reached when the "foregroundBiometric" flag is set, in which case OnSleep
                // already put _biometricPage in front unless the login page was shown. The type check
                // skips the read if the blocker's stack has moved to another page.
                if (MainPage != _loginPage && _biometricPage.CurrentPage is BiometricBlockerPage biometricBlockerPage)
                {
                    ((BiometricBlockerPageModel)biometricBlockerPage.BindingContext).TriggerBiometricRead();
                }
            }
        }

        public void NotificationTapped(PushNotification notification)
        {
            // The tap re-routes through SetMainPage or the blocker's pass, so the usual resume
            // refresh in OnResume is not needed.
            _isPrepareToAppearNeeded = false;
            // The tap is stored before SetMainPage, so SetMainPageToMasterDetail finds it when it
            // checks the store.
            _tappedNotificationStore.SetNotification(notification);
            // A copy kept while the app was not running is opened now, so it shows no badge later.
            _sidebarNotificationStore.DeleteNotification(notification);
            // Behind the blocker the tap waits in the store: "biometricPass" shows the menu and
            // routes it.
            if (MainPage != _biometricPage)
            {
                // If no refresh is possible, the login page is shown and the tap stays in the
                // store.
                SetMainPage();
            }
        }

        public void SidebarNotificationReceived(PushNotification notification)
        {
            // Delivers a live notification straight to the menu, whereas WakeUp replays those that
            // were stored.
            _masterDetail.SidebarNotificationReceived(notification);
        }
         
        private void SetMainPage()
        {
            if (_authenticationService.CanAttemptRefresh())
            {
                
                // Push registration happens only on the session path, never when the login page is
                // shown.
                _notificationRegistrationManager.RegisterForPushNotifications();
                SetMainPageToMasterDetail(null);
            }
            else
            {
                MainPage = _loginPage;
            }
        }

        private void WakeUp()
        {
            IsRunning = true;

            // Stored notifications are only read here, so each start and resume passes them to the
            // menu again unless NotificationTapped has deleted them.
            var sidebarNotifications = _sidebarNotificationStore.GetStoredNotifications();
            foreach (PushNotification notification in sidebarNotifications)
            {
                _masterDetail.SidebarNotificationReceived(notification);
            }
        }

        private CyretixMasterDetailContainer CreateMasterDetailPage()
        {
            var masterDetail = new CyretixMasterDetailContainer(NavigationServiceNames.MenuNavigation, _tappedNotificationStore, _analytics);
             
            // Init runs before any AddPage call, so the container is set up before pages are
            // registered.
            masterDetail.Init(null, null);

            masterDetail.Master.Icon = "menu";

            // Each menu entry pairs a page model with its title constant.
            masterDetail.AddPage<SchedulePageModel>(SCHEDULE_PAGE_NAME, null);
            masterDetail.AddPage<ContactsListPageModel>(CONTACTS_PAGE_NAME, null);
            masterDetail.AddPage<UI.Inbox.InboxPageModel>(INBOX_PAGE_NAME, null);
            masterDetail.AddPage<UI.Accounts.AccountsPageModel>(ACCOUNTS_PAGE_NAME, null);
            masterDetail.AddPage<ContactDetailsPageModel>(PROFILE_PAGE_NAME, null);
            masterDetail.AddPage<SettingsPageModel>(SETTINGS_PAGE_NAME, null);

            return masterDetail;
        }
    }
}
