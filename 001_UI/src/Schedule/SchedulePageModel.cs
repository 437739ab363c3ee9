/*
 * Backs the schedule page. It keeps the full schedule, the selected day's items, the calendar dot
 * dates, the filter and the list or calendar view mode as properties that raise change
 * notifications. Loading, filtering, scrolling and navigation are handed to injected command
 * objects, and each receives this model through Execute(this), so they read and write its
 * properties. The constructor restores the view mode and filter from the hard cache and saves them
 * back when the app-sleeping message arrives. PrepareToAppear decides on each appearance whether
 * to load from cache, fetch, scroll to a day or act on a tapped notification. ReverseInit turns
 * data returned by a page this one navigated to into flags on the model.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using UI.Common;
using Library;
using Library.Schedule;
using Xamarin.Forms;
using UI.GameDetails;
using UI.Notifications;
using UI.SaveBlock;
using Library.Games;
using Library.Blocks;
using UI.Common.Wrappers;
using Library.Common;
using Library.Notifications;

namespace UI.Schedule {
  /// <summary>
  /// Each property setter returns early when the new value equals the current one, so no redundant
  /// PropertyChanged is raised. For the collection and enumerable properties the test is reference
  /// equality, so assigning a new collection with the same contents still raises the event.
  /// </summary>
  public sealed class SchedulePageModel : BasePageModel, ISchedulePageModel, INavigablePageModel, INotificationHandler {
    private readonly ITappedNotificationStore _tappedNotificationStore;
    private readonly ISidebarNotificationStore _sidebarStore;
    /// <summary>
    /// Only used on first appearance, to fill FullSchedule before deciding whether a network fetch
    /// is needed.
    /// </summary>
    private readonly ILoadScheduleFromCacheCommand _loadFromCacheCommand;
    private ScheduleFilterOption _scheduleFilterOption;
    public IGetScheduleCommand GetScheduleCommand { get; }
    public IFilterScheduleCommand FilterScheduleCommand { get; }
    public ScheduleFilterOption ScheduleFilterOption {
      get { return _scheduleFilterOption; }
      set {
        if (_scheduleFilterOption == value)
          return;
        _scheduleFilterOption = value;
        RaisePropertyChanged(nameof(ScheduleFilterOption));
      }
    }

    private ObservableCollection<ScheduleItemsPerDay> _fullSchedule;
    public ObservableCollection<ScheduleItemsPerDay> FullSchedule {
      get { return _fullSchedule; }
      set {
        if (_fullSchedule == value)
          return;
        _fullSchedule = value;
        RaisePropertyChanged(nameof(FullSchedule));
      }
    }

    private IScheduleItem _scrollTargetScheduleItem;
    public IScheduleItem ScrollTargetScheduleItem {
      get { return _scrollTargetScheduleItem; }
      set {
        if (_scrollTargetScheduleItem == value)
          return;
        _scrollTargetScheduleItem = value;
        RaisePropertyChanged(nameof(ScrollTargetScheduleItem));
      }
    }

    private ScheduleScrollTarget _scheduleScrollTarget;
    public ScheduleScrollTarget ScheduleScrollTarget {
      get { return _scheduleScrollTarget; }
      set {
        if (_scheduleScrollTarget == value)
          return;
        _scheduleScrollTarget = value;
        RaisePropertyChanged(nameof(ScheduleScrollTarget));
      }
    }

    private DateTime _selectedDay;
    public DateTime SelectedDay {
      get { return _selectedDay; }
      set {
        if (Equals(_selectedDay, value))
          return;
        _selectedDay = value;
        RaisePropertyChanged(nameof(SelectedDay));
      }
    }

    private ICommand _calendarDateTappedCommand;
    public ICommand CalendarDateTappedCommand {
      get { return _calendarDateTappedCommand; }
      private set {
        if (_calendarDateTappedCommand == value)
          return;
        _calendarDateTappedCommand = value;
        RaisePropertyChanged(nameof(CalendarDateTappedCommand));
      }
    }

    private ObservableCollection<IScheduleItem> _daySchedule;
    public ObservableCollection<IScheduleItem> DaySchedule {
      get { return _daySchedule; }
      set {
        if (_daySchedule == value)
          return;
        _daySchedule = value;
        RaisePropertyChanged(nameof(DaySchedule));
      }
    }

    public IGetDayScheduleCommand GetDayScheduleCommand { get; }

    /// <summary>
    /// RefreshCalendarDots assigns freshly built lists, so this setter raises PropertyChanged on
    /// every refresh even when the dates did not change.
    /// </summary>
    private IEnumerable<DateTime> _blockDates;
    public IEnumerable<DateTime> BlockDates {
      get { return _blockDates; }
      set {
        if (_blockDates == value)
          return;
        _blockDates = value;
        RaisePropertyChanged(nameof(BlockDates));
      }
    }

    private IEnumerable<DateTime> _gameDates;
    public IEnumerable<DateTime> GameDates {
      get { return _gameDates; }
      set {
        if (_gameDates == value)
          return;
        _gameDates = value;
        RaisePropertyChanged(nameof(GameDates));
      }
    }

    private bool _isRequestingForcedRefresh;
    public bool IsRequestingForcedRefresh {
      get { return _isRequestingForcedRefresh; }
      set {
        if (Equals(_isRequestingForcedRefresh, value))
          return;
        _isRequestingForcedRefresh = value;
        RaisePropertyChanged(nameof(IsRequestingForcedRefresh));
      }
    }
    private bool _isFilterChanging;
    public bool IsFilterChanging {
      get { return _isFilterChanging; }
      set {
        if (Equals(_isFilterChanging, value))
          return;
        _isFilterChanging = value;
        RaisePropertyChanged(nameof(IsFilterChanging));
      }
    }

    private ICommand _scheduleItemTappedCommand;
    public ICommand ScheduleItemTappedCommand {
      get { return _scheduleItemTappedCommand; }
      private set {
        if (_scheduleItemTappedCommand == value)
          return;
        _scheduleItemTappedCommand = value;
        RaisePropertyChanged(nameof(ScheduleItemTappedCommand));
      }
    }
    
    private IScheduleItem _navigationTargetScheduleItem;
    public IScheduleItem NavigationTargetScheduleItem {
      get { return _navigationTargetScheduleItem; }
      set {
        if (_navigationTargetScheduleItem == value)
          return;
        _navigationTargetScheduleItem = value;
        RaisePropertyChanged(nameof(NavigationTargetScheduleItem));
      }
    }

    public INavigateToGameDetailsCommand NavigateToGameDetailsCommand { get; }
    public INavigateToSaveBlockPageCommand NavigateToSaveBlockPageCommand { get; }

    private ObservableCollection<PushNotification> _sidebarNotifications;
    public ObservableCollection<PushNotification> SidebarNotifications {
      get { return _sidebarNotifications; }
      set {
        if (_sidebarNotifications == value)
          return;
        _sidebarNotifications = value;
        RaisePropertyChanged(nameof(SidebarNotifications));
      }
    }

    private bool _isListMode;
    public bool IsListMode {
      get { return _isListMode; }
      private set {
        if (Equals(_isListMode, value))
          return;
        _isListMode = value;
        RaisePropertyChanged(nameof(IsListMode));
      }
    }
    
    private FileImageSource _modeIcon;
    public FileImageSource ModeIcon {
      get { return _modeIcon; }
      private set {
        if (_modeIcon == value)
          return;
        _modeIcon = value;
        RaisePropertyChanged(nameof(ModeIcon));
      }
    }
    
    private ICommand _toggleViewModeCommand;
    public ICommand ToggleViewModeCommand {
      get { return _toggleViewModeCommand; }
      private set {
        if (_toggleViewModeCommand == value)
          return;
        _toggleViewModeCommand = value;
        RaisePropertyChanged(nameof(ToggleViewModeCommand));
      }
    }

    private bool _scheduleChangeEventTrigger;
    public bool ScheduleChangeEventTrigger {
      get { return _scheduleChangeEventTrigger; }
      set {
        if (Equals(_scheduleChangeEventTrigger, value))
          return;
        _scheduleChangeEventTrigger = value;
        RaisePropertyChanged(nameof(ScheduleChangeEventTrigger));

        // Resetting the trigger to false clears the event type to None and UpdatedScheduleDay to
        // null, so no stale event is left for the next cycle. Setting it to true leaves both
        // untouched, which is why ReverseInit assigns the type before raising the trigger.
        if (!value) {
          ScheduleChangeEventType = ScheduleChangeEventType.None;
          UpdatedScheduleDay = null;
        }
      }
    }
    
    private ScheduleChangeEventType _scheduleChangeEventType;
    public ScheduleChangeEventType ScheduleChangeEventType {
      get { return _scheduleChangeEventType; }
      set {
        if (Equals(_scheduleChangeEventType, value))
          return;
        _scheduleChangeEventType = value;
        RaisePropertyChanged(nameof(ScheduleChangeEventType));
      }
    }

    private DateTime? _updatedScheduleDay;
    public DateTime? UpdatedScheduleDay {
      get { return _updatedScheduleDay; }
      set {
        if (Equals(_updatedScheduleDay, value))
          return;
        _updatedScheduleDay = value;
        RaisePropertyChanged(nameof(UpdatedScheduleDay));
      }
    }

    public IGoToDayCommand GoToDayCommand { get; }
    public Command GoToTodayButtonCommand { get; }

    public SchedulePageModel(IGetScheduleCommand getScheduleCommand, INavigateToGameDetailsCommand navigateToGameDetailsCommand, IFilterScheduleCommand filterScheduleCommand, INavigateToSaveBlockPageCommand navigateToSaveBlockPageCommand, IGetDayScheduleCommand getDayScheduleCommand, ITappedNotificationStore tappedNotificationStore, ISidebarNotificationStore sidebarStore, IHardCacheWrapper hardCache, Library.Common.IMessagingCenter messagingCenter, IGoToDayCommand goToDayCommand, ILoadScheduleFromCacheCommand loadFromCacheCommand, IAnalytics analytics) : base(analytics) {
      _tappedNotificationStore = tappedNotificationStore;
      _sidebarStore = sidebarStore;
      _loadFromCacheCommand = loadFromCacheCommand;
      GoToDayCommand = goToDayCommand;
      GetDayScheduleCommand = getDayScheduleCommand;
      NavigateToSaveBlockPageCommand = navigateToSaveBlockPageCommand;
      FilterScheduleCommand = filterScheduleCommand;
      NavigateToGameDetailsCommand = navigateToGameDetailsCommand;
      GetScheduleCommand = getScheduleCommand;
      SidebarNotifications = new ObservableCollection<PushNotification>();
      DaySchedule = new ObservableCollection<IScheduleItem>();

      // With nothing cached, the page starts in list mode.
      IsListMode = hardCache.LoadOrDefault<bool>(Constants.HardCacheKeys.SCHEDULE_LIST_MODE, true);
      var listIcon = new FileImageSource { File = "list" };
      var calendarIcon = new FileImageSource { File = "calendar" };
      // The icon shows the mode a tap switches to: list mode shows the calendar icon and calendar
      // mode shows the list icon.
      ModeIcon = IsListMode ? calendarIcon : listIcon;
      analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "App started with " + (IsListMode ? "list" : "calendar") + " mode selected");
      // The toggle changes only in-memory state. The mode is written to the hard cache only by the
      // app-sleeping subscription below.
      ToggleViewModeCommand = new Command(() => {
        IsListMode = !IsListMode;
        ModeIcon = IsListMode ? calendarIcon : listIcon;
        analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, (IsListMode ? "List" : "Calendar") + " mode set");
      });

      GameFilterType savedFilter = hardCache.LoadOrDefault(Constants.HardCacheKeys.FILTER, UI.Schedule.FilterScheduleCommand.FilterOptions.First().FilterType);
      // With nothing cached, the filter falls back to the first option's type. First throws
      // InvalidOperationException if a cached type matches none of the FilterOptions.
      ScheduleFilterOption = UI.Schedule.FilterScheduleCommand.FilterOptions.First(f => f.FilterType == savedFilter);
      analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "App started with " + savedFilter + " filter selected");
      
      // Clearing this flag makes the next PrepareToAppear skip its GoToDay scroll, so the list
      // keeps its position after the user returns from the tapped item's page.
      ScheduleItemTappedCommand = new Command(o => {
        _shouldScrollScheduleListOnReappear = false;

        IScheduleItem tappedItem = null;
        // Accepts either a list's ItemTappedEventArgs or the item itself. Any other parameter
        // leaves tappedItem null, and the second switch then does nothing.
        switch(o) {
          case ItemTappedEventArgs args:
            tappedItem = (IScheduleItem)args.Item;
            break;
          case IScheduleItem item:
            tappedItem = item;
            break;
        }
        
        switch(tappedItem) {
          // The target is stored before Execute(this) so the navigation command can read it from
          // the model. Items that are neither GameOverview nor BlockOverview are ignored.
          case GameOverview game:
            NavigationTargetScheduleItem = game;
            NavigateToGameDetailsCommand.Execute(this);
            break;
          case BlockOverview block:
            NavigationTargetScheduleItem = block;
            NavigateToSaveBlockPageCommand.Execute(this);
            break;
        }
      });

      // DateTime.Today is today's date at midnight, so the selected day carries no time of day.
      SelectedDay = DateTime.Today;
      CalendarDateTappedCommand = new Command(o => {
        analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "Date tapped");
        // The parameter must be a boxed DateTime. Unboxing null throws NullReferenceException, and
        // any other type throws InvalidCastException. SelectedDay is set before
        // GetDayScheduleCommand runs so that the command sees the new day.
        SelectedDay = (DateTime)o;
        GetDayScheduleCommand.Execute(this);
      });

      // The schedule is fetched before GoToDayCommand runs, so the scroll acts on the freshly
      // requested data.
      GoToTodayButtonCommand = new Command(() => {
        analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "Upcoming button pressed");
        GetScheduleCommand.Execute(this);
        GoToDayCommand.Execute(this);
      });

      // The filter and view mode are persisted only here. A change made during a session that ends
      // without this message is not saved.
      messagingCenter.Subscribe<CyretixApp>(this, Constants.MessageKeys.APP_SLEEPING,  app => {
        hardCache.Save(Constants.HardCacheKeys.FILTER, ScheduleFilterOption.FilterType);
        hardCache.Save(Constants.HardCacheKeys.SCHEDULE_LIST_MODE, IsListMode);
      });
    }

    /// <summary>
    /// returnedData must be null or a boxed ScheduleChangeEventType, since any other type fails the
    /// cast. Block events raise the trigger and IsFilterChanging and skip the forced refresh. Any
    /// other value requests a forced refresh instead. For example, BlockDeleted sets the type, then
    /// the trigger to true and IsFilterChanging to true, and returns.
    /// </summary>
    public override void ReverseInit(object returnedData) {
      base.ReverseInit(returnedData);
      if(returnedData == null)
        return;
      ScheduleChangeEventType = (ScheduleChangeEventType)returnedData;
      if(ScheduleChangeEventType == ScheduleChangeEventType.BlockAdded || ScheduleChangeEventType == ScheduleChangeEventType.BlockUpdated || ScheduleChangeEventType == ScheduleChangeEventType.BlockDeleted) {
        ScheduleChangeEventTrigger = true;
        IsFilterChanging = true;
        return;
      }
      IsRequestingForcedRefresh = true;
    }

    /// <summary>
    /// On first appearance it loads from the cache. If the cache holds no items in any day, it
    /// awaits a network fetch, goes to the day and returns early, unless a tapped notification
    /// of its kind waits to be handled.
    /// </summary>
    public override async void PrepareToAppear() {
      base.PrepareToAppear();

      // A null FullSchedule is the only test for first appearance. Once a command has assigned it,
      // later appearances skip the cache load and go straight to notification handling and the
      // fetch below.
      if(FullSchedule == null) {
        _loadFromCacheCommand.Execute(this);

        // Covers three cases: the cache left FullSchedule null, it has no days, or every day is
        // empty. For example, three cached days with no items give an empty SelectMany, so the
        // network fetch is awaited.
        if(FullSchedule == null || !FullSchedule.Any() || !FullSchedule.SelectMany(d => d).Any()) {
          await GetScheduleCommand.ExecuteAsync(this);
          GoToDayCommand.Execute(this);
          // After the awaited fetch, the method continues only when a tapped notification is
          // waiting and CanHandleNotification accepts it. That path runs the notification handling
          // below and then a second fetch.
          if(!_tappedNotificationStore.HasNotification() || !CanHandleNotification(_tappedNotificationStore.GetNotification()))
            return;
        } else {
          // The cache had items, so the selected day's list is built and the view scrolls to the
          // day before the refresh fetch further down.
          GetDayScheduleCommand.Execute(this);
          GoToDayCommand.Execute(this);
        }
      }

      // Game reminder, new game assignment and game change notifications open game details, using the
      // notification's ResourceId as the game Id. Postgame report reminders switch the filter to All
      // so every item, blocks included, is visible.
      if(_tappedNotificationStore.HasNotification()) {
        NotificationType type = _tappedNotificationStore.GetNotification().NotificationType;
        if(type == NotificationType.GameReminder || type == NotificationType.NewGameAssignment || type == NotificationType.GameChange) {
          NavigationTargetScheduleItem = new GameOverview { Id = _tappedNotificationStore.GetNotification().ResourceId };
          NavigateToGameDetailsCommand.Execute(this);
        } else if(type == NotificationType.PostGameReportReminder) {
          ScheduleFilterOption = UI.Schedule.FilterScheduleCommand.FilterOptions.First(f => f.FilterType == GameFilterType.All);
        }
        // Set for any tapped notification, whatever its kind, so the fetch below can treat this as a
        // forced refresh and not reuse what is already loaded.
        IsRequestingForcedRefresh = true;
      }

      // Runs on every appearance that reaches this point and is not awaited, so the rest of the
      // method continues while it works.
      GetScheduleCommand.Execute(this);
      // A tap on a schedule item sets the flag to false. In that case this appearance skips the
      // scroll and re-arms the flag for the next appearance.
      if(_shouldScrollScheduleListOnReappear) {
        GoToDayCommand.Execute(this);
      } else {
        _shouldScrollScheduleListOnReappear = true;
      }
      // Cleared on every path that reaches here, so the same notification is not acted on again at
      // the next appearance.
      _tappedNotificationStore.ClearNotification();
    }

    /// <summary>
    /// Starts true so the first appearances scroll to the day. Example trace: tapping a game sets
    /// it to false, and on return PrepareToAppear skips GoToDay and sets it back to true, so the
    /// following appearance scrolls again.
    /// </summary>
    private bool _shouldScrollScheduleListOnReappear = true;

    /// <summary>
    /// Requires a non-null FullSchedule, because Where throws ArgumentNullException on null. A day
    /// holding both a block and a game is added to both lists, so it gets both kinds of dot. Days
    /// with no items are filtered out before the checks.
    /// </summary>
    public void RefreshCalendarDots() {
      List<DateTime> blockDates = new List<DateTime>();
      List<DateTime> gameDates = new List<DateTime>();
      foreach(ScheduleItemsPerDay day in FullSchedule.Where(d => d.Any())) {
        if(day.Any(i => i is BlockOverview))
          blockDates.Add(day.ScheduleDate);

        if(day.Any(i => i is GameOverview))
          gameDates.Add(day.ScheduleDate);
      }
      BlockDates = blockDates;
      GameDates = gameDates;
    }

    /// <summary>
    /// Each notification is removed from the sidebar store first, and the collection is cleared
    /// only after the loop. Clearing it inside the foreach would invalidate the enumerator and
    /// throw.
    /// </summary>
    public void ClearSidebarNotifications() {
      foreach(PushNotification notification in SidebarNotifications)
        _sidebarStore.DeleteNotification(notification);
      SidebarNotifications.Clear();
    }

    /// <summary>
    /// These four types are the same ones PrepareToAppear acts on. Any other type is rejected,
    /// which makes the first-appearance path return early when the schedule had to be fetched.
    /// </summary>
    public bool CanHandleNotification(PushNotification notification) {
      return notification.NotificationType == NotificationType.GameReminder || notification.NotificationType == NotificationType.NewGameAssignment || notification.NotificationType == NotificationType.PostGameReportReminder || notification.NotificationType == NotificationType.GameChange;
    }
  }
}
