/*
 * Builds the app's dependency container at startup: the constructor starts App Center analytics
 * and crash reporting, registers and resolves the analytics service first, then registers the
 * app's services, commands, platform implementations, notification handlers and mapping profiles
 * with the shared FreshIOC/TinyIoC container. The properties then resolve the app object, cache
 * wrapper and push registration manager from that container. Registration only records how to
 * build each type, so the order inside the list does not matter, but the constructor must finish
 * before any of the properties are used. A failure during registration is logged through analytics
 * and rethrown.
 */
using System;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.Fingerprint;
using RestSharp.Portable;
using RestSharp.Portable.WebRequest;
using UI.Accounts;
using UI.Common.Analytics;
using UI.Common.Commands;
using UI.Common.Wrappers;
using UI.ContactDetails;
using UI.ContactsList;
using UI.DeclineGame;
using UI.GameContract;
using UI.GameDetails;
using UI.iCal;
using UI.Inbox;
using UI.Login;
using UI.Notifications;
using UI.PostgameReport;
using UI.ProfilePicture;
using UI.SaveBlock;
using UI.Schedule;
using UI.Settings;
using UI.Transfers;
using FreshTinyIoC;
using Library.Authentication;
using Library.Blocks;
using Library.Common;
using Library.Contacts;
using Library.Games;
using Library.Infrastructure;
using Library.Users;
using Xamarin.Forms;
using Library.Notifications;
using Library.Accounts;
using FreshIOC = FreshMvvm.FreshIOC;
using UI.TransactionDetails;
using UI.TransactionHistory;
using Library.Inbox;

namespace UI.Common.Infrastructure
{
	/// <summary>
	/// Holds no state of its own: all of its effects go into the static container, so constructing
	/// it a second time re-runs the App Center start and every registration.
	/// </summary>
	public sealed class Bootstrapper
	{
		/// <summary>
		/// Registered below as a singleton of its concrete type, so each access returns the same
		/// CyretixApp instance.
		/// </summary>
		public CyretixApp CyretixApp => FreshIOC.Container.Resolve<CyretixApp>();
		/// <summary>
		/// Resolves the IHardCacheWrapper singleton registered below.
		/// </summary>
		public IHardCacheWrapper HardCacheWrapper => FreshIOC.Container.Resolve<IHardCacheWrapper>();
		/// <summary>
		/// Resolved on each access; because the registration is a singleton, callers share one
		/// manager instance.
		/// </summary>
		public IPushNotificationRegistrationManager PushNotificationRegistrationManager => FreshIOC.Container.Resolve<IPushNotificationRegistrationManager>();

		/// <summary>
		/// App Center is started before any registration so that crashes thrown by the
		/// registrations below can be reported; the key string holds one entry per platform,
		/// separated by semicolons.
		/// </summary>
		public Bootstrapper()
		{
			// Initialize App Center
			AppCenter.Start("ios=APPCENTER_IOS_APP_SECRET;" + "android=APPCENTER_ANDROID_APP_SECRET;",
							   typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));

			// Set before IAnalytics is registered and resolved, so the analytics singleton is
			// created after App Center has been started.
			AppCenterAnalytics.IsInitialized = true;
			FreshIOC.Container.Register<IAnalytics, AppCenterAnalytics>().AsSingleton();
			// Resolved outside the try block so the catch below can still log when a later
			// registration throws; if this line itself fails, nothing is logged.
			IAnalytics analytics = FreshIOC.Container.Resolve<IAnalytics>();

			// The returned instance is discarded; the call only makes DependencyService fetch, and
			// on its first call create, the shared platform implementation.
			DependencyService.Get<IFirebaseAnalytics>(DependencyFetchTarget.GlobalInstance);
			try
			{
				// Most entries below use AsSingleton, so each interface maps to one shared
				// instance, created on its first resolve.
				FreshIOC.Container.Register<IUserService, UserService>().AsSingleton();
				FreshIOC.Container.Register<IScheduleService, ScheduleService>().AsSingleton();
				FreshIOC.Container.Register<IInboxService, InboxService>().AsSingleton();
				// Registers the object DependencyService returns as a fixed instance under the
				// interface, rather than a type the container constructs; the sidebar store,
				// persistent storage, URL query service and fingerprint plugin are registered the
				// same way.
				FreshIOC.Container.Register(DependencyService.Get<ICredentialStore>(DependencyFetchTarget.GlobalInstance));
				FreshIOC.Container.Register<ITappedNotificationStore, TappedNotificationStore>().AsSingleton();
				FreshIOC.Container.Register<CyretixApp, CyretixApp>().AsSingleton();
				FreshIOC.Container.Register(DependencyService.Get<ISidebarNotificationStore>(DependencyFetchTarget.GlobalInstance));
				// Both names are qualified because Xamarin.Forms, imported above, also declares
				// IMessagingCenter and MessagingCenter; library code receives the wrapper type
				// here.
				FreshIOC.Container.Register<Library.Common.IMessagingCenter, Wrappers.MessagingCenter>().AsSingleton();
				FreshIOC.Container.Register<IGameService, GameService>().AsSingleton();
				FreshIOC.Container.Register<IBlocksService, BlocksService>().AsSingleton();
				FreshIOC.Container.Register<IAuthenticationService, AuthenticationService>().AsSingleton();
				FreshIOC.Container.Register<ICyretixRestClient, CyretixRestClient>().AsSingleton();
				FreshIOC.Container.Register<IContactService, ContactService>().AsSingleton();
				FreshIOC.Container.Register<IAccountService, AccountService>().AsSingleton();
				FreshIOC.Container.Register<INotificationsService, NotificationsService>().AsSingleton();

				// Registered with a factory delegate instead of AsSingleton, so every resolve of
				// IRestClient gets a new RestClient, while the singletons around it are shared.
				FreshTinyIoCContainer.Current.Register<IRestClient>((c, o) => new RestClient());
				FreshIOC.Container.Register<IDeviceWrapper, DeviceWrapper>().AsSingleton();
				FreshIOC.Container.Register<IFormsNavBarWrapper, FormsNavBarWrapper>().AsSingleton();
				FreshIOC.Container.Register<ILoginCommand, LoginCommand>().AsSingleton();
				FreshIOC.Container.Register<ITroubleshootCommand, TroubleshootCommand>().AsSingleton();
				FreshIOC.Container.Register<IReadBiometricCommand, ReadBiometricCommand>().AsSingleton();
				FreshIOC.Container.Register<IPromptForBiometricSettingCommand, PromptForBiometricSettingCommand>().AsSingleton();
				// The plugin's cross-platform instance is registered as-is under its static type
				// so it can be injected like the other dependencies.
				FreshIOC.Container.Register(CrossFingerprint.Current);
				FreshIOC.Container.Register<IScheduleUpdateMapper, ScheduleUpdateMapper>().AsSingleton();
				FreshIOC.Container.Register<IScheduleFilterHelper, ScheduleFilterHelper>().AsSingleton();
				FreshIOC.Container.Register<IScheduleUpdater, ScheduleUpdater>().AsSingleton();
				FreshIOC.Container.Register<IJsonConvertWrapper, JsonConvertWrapper>().AsSingleton();
				FreshIOC.Container.Register<IHardCacheWrapper, HardCacheWrapper>().AsSingleton();
				FreshIOC.Container.Register<IScheduleGroupingHelper, ScheduleGroupingHelper>().AsSingleton();
				FreshIOC.Container.Register<IGetScheduleCommand, GetScheduleCommand>().AsSingleton();
				FreshIOC.Container.Register<IScrollTargetItemHelper, ScrollTargetItemHelper>().AsSingleton();
				FreshIOC.Container.Register<IFilterScheduleCommand, FilterScheduleCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetDayScheduleCommand, GetDayScheduleCommand>().AsSingleton();
				FreshIOC.Container.Register<ILoadScheduleFromCacheCommand, LoadScheduleFromCacheCommand>().AsSingleton();
				FreshIOC.Container.Register<IGoToDayCommand, GoToDayCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToGameDetailsCommand, NavigateToGameDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register(DependencyService.Get<IPersistentStorage>(DependencyFetchTarget.GlobalInstance));
				FreshIOC.Container.Register<IGetGameDetailsCommand, GetGameDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register<ITextAllPartnersCommand, TextAllPartnersCommand>().AsSingleton();
				FreshIOC.Container.Register<IOpenMapToAddressCommand, OpenMapToAddressCommand>().AsSingleton();
				FreshIOC.Container.Register(DependencyService.Get<IUrlQueryService>(DependencyFetchTarget.GlobalInstance));
				FreshIOC.Container.Register<IAcceptGameCommand, AcceptGameCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToPostgameReportCommand, NavigateToPostgameReportCommand>().AsSingleton();
				FreshIOC.Container.Register<IFilePostgameReportCommand, FilePostgameReportCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToSaveBlockPageCommand, NavigateToSaveBlockPageCommand>().AsSingleton();
				FreshIOC.Container.Register<ISaveBlockCommand, SaveBlockCommand>().AsSingleton();
				FreshIOC.Container.Register<IPrepareGroupSelectionCommand, PrepareGroupSelectionCommand>().AsSingleton();
				FreshIOC.Container.Register<ICancelAndPopCommand, CancelAndPopCommand>().AsSingleton();
				FreshIOC.Container.Register<IIsBlockAllDayHelper, IsBlockAllDayHelper>().AsSingleton();
				FreshIOC.Container.Register<IDeleteBlockCommand, DeleteBlockCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToDeclineGameCommand, NavigateToDeclineGameCommand>().AsSingleton();
				FreshIOC.Container.Register<IDeclineGameCommand, DeclineGameCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToGameContractCommand, NavigateToGameContractCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetGameContractCommand, GetGameContractCommand>().AsSingleton();
				FreshIOC.Container.Register<IAcceptGameContractCommand, AcceptGameContractCommand>().AsSingleton();
				FreshIOC.Container.Register<IOpenFeedbackCommand, OpenFeedbackCommand>().AsSingleton();
				FreshIOC.Container.Register<ILogoutCommand, LogoutCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToiCalPageCommand, NavigateToiCalPageCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetiCalUrlCommand, GetiCalUrlCommand>().AsSingleton();
				FreshIOC.Container.Register<IOpeniCalHelpCommand, OpeniCalHelpCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToContactDetailsCommand, NavigateToContactDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetContactDetailsCommand, GetContactDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register<ICallContactCommand, CallContactCommand>().AsSingleton();
				FreshIOC.Container.Register<IEmailContactCommand, EmailContactCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetProfileCommand, GetProfileCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToProfilePicturePageCommand, NavigateToProfilePicturePageCommand>().AsSingleton();
				FreshIOC.Container.Register<ISearchContactsCommand, SearchContactsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetGroupsCommand, GetGroupsCommand>().AsSingleton();
				FreshIOC.Container.Register<IToggleSearchBarCommand, ToggleSearchBarCommand>().AsSingleton();
				FreshIOC.Container.Register<IFilterContactsCommand, FilterContactsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetZalroVoStatementCommand, GetZalroVoStatementCommand>().AsSingleton();
				FreshIOC.Container.Register<IFindTransactionDetailsCommand, FindTransactionDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetTransactionHistoryCommand, GetTransactionHistoryCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToTransactionHistoryCommand, NavigateToTransactionHistoryCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToTransactionDetailsCommand, NavigateToTransactionDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register<IPickTransferSourceCommand, PickTransferSourceCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToTransfersCommand, NavigateToTransfersCommand>().AsSingleton();
				FreshIOC.Container.Register<IExecuteTransferCommand, ExecuteTransferCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToNotificationsSettingsCommand, NavigateToNotificationsSettingsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetNotificationSettingsCommand, GetNotificationSettingsCommand>().AsSingleton();
				FreshIOC.Container.Register<IUpdateNotificationSettingCommand, UpdateNotificationSettingCommand>().AsSingleton();
				// A singleton, so the manager that the PushNotificationRegistrationManager
				// property returns is the same one any injected consumer receives.
				FreshIOC.Container.Register<IPushNotificationRegistrationManager, PushNotificationRegistrationManager>().AsSingleton();
				FreshIOC.Container.Register<INavigateToBiometricSettingsCommand, NavigateToBiometricSettingsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetInboxCommand, GetInboxCommand>().AsSingleton();
				FreshIOC.Container.Register<INavigateToInboxDetailsCommand, NavigateToInboxDetailsCommand>().AsSingleton();
				FreshIOC.Container.Register<IGetInboxItemDetailsCommand, GetInboxItemDetailsCommand>().AsSingleton();


				// Registered as INotificationHandler implementations; the menu itself finds handlers
				// through its section pages.
				FreshTinyIoCContainer.Current.RegisterMultiple<INotificationHandler>(new[]
				{
					typeof(SchedulePageModel),
					typeof(AccountsPageModel)
				});
				// Each listed type is registered under the Profile base type; a new mapping
				// profile must be added to this list to be included when
				// IEnumerable<AutoMapper.Profile> is resolved.
				FreshTinyIoCContainer.Current.RegisterMultiple<AutoMapper.Profile>(new[]
				{
					typeof(UserMapperProfile),
					typeof(GamesMapperProfile),
					typeof(ContactsMapperProfile),
					typeof(TokenDataMapperProfile),
					typeof(CommonMapperProfile),
					typeof(AccountsMapperProfile),
					typeof(BlocksMapperProfile),
					typeof(SaveBlockMapperProfile),
					typeof(NotificationsMapperProfile),
					typeof(InboxMapperProfile),
				});
				// Registered as a singleton, so whatever setup Mapper performs when it is
				// constructed happens once, on its first resolve.
				FreshIOC.Container.Register<IMapper, Mapper>().AsSingleton();
			}
			catch (Exception ex)
			{
				// Logs through the analytics instance resolved before the try, then throw;
				// rethrows with the original stack trace, so startup still fails instead of
				// continuing with a partly filled container.
				analytics.LogStartupCrash(ex);
				throw;
			}
		}
	}
}
