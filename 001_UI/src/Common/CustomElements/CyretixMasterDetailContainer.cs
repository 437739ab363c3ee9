/*
 * A master-detail container that builds a sidebar menu from pages added with AddPage and sends
 * tapped push notifications to the page whose root page model handles them. AddPage stores each
 * page in _navItems. The sidebar ListView and the notification lookups both read that list. Each
 * time the container appears, it asks the tapped-notification store for a notification, finds a
 * handler among the root binding contexts, pops to the root and switches Detail, then logs the
 * tap. The casts assume every Detail is a NavigationPage whose root binding context is a
 * BasePageModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FreshMvvm;

using Library;
using Library.Common;

using UI.Notifications;

using Xamarin.Forms;

namespace UI.Common.CustomElements {
  public sealed class CyretixMasterDetailContainer : FreshMasterDetailNavigationContainer {
    private readonly ITappedNotificationStore _tappedNotificationStore;
    private readonly IAnalytics _analytics;

    public CyretixMasterDetailContainer(
      string name,
      ITappedNotificationStore tappedNotificationStore,
      IAnalytics analytics
    ) : base(name) {
      _tappedNotificationStore = tappedNotificationStore;
      _analytics = analytics;

      // The redirect runs on every Appearing of the container, not only the first.
      Appearing += RedirectForTappedPushNotification;
    }

    /// <summary>
    /// Kept in insertion order. The notification lookup takes the first page model that can handle
    /// a notification.
    /// </summary>
    private readonly List<SidebarNavigationItem> _navItems = new List<SidebarNavigationItem>();

    public override void AddPage<T>(string title, object data = null) {
      var pageModel = FreshPageModelResolver.ResolvePageModel<T>(data);
      // This makes the page model navigate through this container's navigation service.
      pageModel.GetModel().CurrentNavigationServiceName = NavigationServiceName;
      var page = CreateContainerPage(pageModel);
      var sidebarNavigationItem = new SidebarNavigationItem { Page = page, Title = title };

      _navItems.Add(sidebarNavigationItem);

      // Menu swipe gestures are on only while one of these page models is showing.
      pageModel.Appearing += (sender, args) => IsGestureEnabled = true;
      pageModel.Disappearing += (sender, args) => IsGestureEnabled = false;

      // Only the first page added becomes the initial Detail. Later pages are reached through the
      // menu or a notification.
      if( _navItems.Count == 1 ) {
        Detail = page;
      }
    }

    public void RedirectForTappedPushNotification(object sender, EventArgs e) {
      var hasNotification = _tappedNotificationStore.HasNotification();

      if( hasNotification ) {
        var tappedNotification = _tappedNotificationStore.GetNotification();
        var notificationHandler = GetNotificationHandler(tappedNotification);
        var navItem = GetNavigationItemForHandler(notificationHandler);

        if( navItem != null ) {
          var isAlreadyOnCorrectPage = Detail == navItem.Page;
          var currentNavPage = (NavigationPage)Detail;
          var isOnRootDetailPage = currentNavPage.CurrentPage == currentNavPage.RootPage;

          // Detail is not reassigned in this case, so PrepareToAppear is called directly to
          // refresh the root page model.
          if( isAlreadyOnCorrectPage && isOnRootDetailPage ) {
            CallPrepareToAppearOnInnerDetailPage(navItem.Page);
          }

          if( !isOnRootDetailPage ) {
            // The pop applies to the page that was showing. For example, if Detail is section A
            // with a pushed page and the notification targets B, A is popped to its root and
            // Detail becomes B.
            Device.BeginInvokeOnMainThread(async () => await currentNavPage.PopToRootAsync());
          }

          if( !isAlreadyOnCorrectPage ) {
            Detail = navItem.Page;
          }
        }

        // Logs whenever a notification exists, even when no navigation item matched.
        _analytics.LogUserAction(Constants.LoggerEventTypes.NOTIFICATIONS, "Notification tapped: " + tappedNotification.NotificationType);
      }
    }

    /// <summary>
    /// Refreshes the top page of the current Detail stack.
    /// </summary>
    public void CallPrepareToAppearOnCurrentPage() {
      ((BasePageModel)((NavigationPage)Detail).Navigation.NavigationStack.Last().BindingContext).PrepareToAppear();
    }

    public void SidebarNotificationReceived(PushNotification notification) {
      var handler = GetNotificationHandler(notification);
      // A notification is added only when the handler has no entry with the same NotificationId
      // and the store reports it was not tapped.
      var isNew = handler.SidebarNotifications.All(n => n.NotificationId != notification.NotificationId);
      var wasTapped = _tappedNotificationStore.WasNotificationTapped(notification);

      if( isNew && !wasTapped ) {
        handler.SidebarNotifications.Add(notification);
      }
    }

    protected override void CreateMenuPage(string menuPageTitle, string menuIcon = null) {
      var menuPage = new BaseContentPage { Title = menuPageTitle };

      var listView = new SidebarNavigationListView { ItemsSource = _navItems };
      // Selecting the current page refreshes its root page model instead of swapping it. Clearing
      // SelectedItem afterwards lets the same item fire ItemSelected again.
      listView.ItemSelected += (sender, args) => {
        if( args.SelectedItem != null ) {
          var newPage = ((SidebarNavigationItem)args.SelectedItem).Page;

          if( _navItems.Contains(args.SelectedItem) ) {
            if( Detail == newPage ) {
              CallPrepareToAppearOnInnerDetailPage(newPage);
            }
            else {
              Detail = newPage;
            }
          }

          IsPresented = false;
          listView.SelectedItem = null;
        }
      };

      menuPage.Content = listView;

      var navPage = new NavigationPage(menuPage) { Title = "Menu" };

      if( !string.IsNullOrEmpty(menuIcon) ) {
        navPage.Icon = menuIcon;
      }

      Master = navPage;
    }

    private static void CallPrepareToAppearOnInnerDetailPage(Page page) {
      ((BasePageModel)((NavigationPage)page).RootPage.BindingContext).PrepareToAppear();
    }

    /// <summary>
    /// Checks each page's navigation-stack root binding context and returns the first
    /// INotificationHandler that accepts the notification. Returns null if none does.
    /// </summary>
    private INotificationHandler GetNotificationHandler(PushNotification notification) {
      return _navItems
        .Select(p => p.Page)
        .Cast<NavigationPage>()
        .ToList()
        .Select(p => p.Navigation.NavigationStack.First().BindingContext)
        .OfType<INotificationHandler>()
        .FirstOrDefault(h => h.CanHandleNotification(notification));
    }

    private SidebarNavigationItem GetNavigationItemForHandler(INotificationHandler handler) {
      // Matches by reference against each page's root binding context.
      return _navItems.FirstOrDefault(p => ((NavigationPage)p.Page).Navigation.NavigationStack.First().BindingContext == handler);
    }
  }
}
