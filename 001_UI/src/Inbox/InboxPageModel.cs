/*
 * Page model for the inbox list that links loaded inbox items with push notifications. Each time
 * the page appears, it requests a forced refresh if a tapped notification is waiting or sidebar
 * notifications exist. It then runs the get-inbox command with itself as the parameter and handles
 * any tapped notification against the loaded items. Tapping a list item follows the same path. The
 * navigation command reads TargetItem from this page model, so TargetItem is always set before
 * that command runs. Sidebar notifications live both in the observable collection and in the
 * sidebar store, and removing one deletes it from both.
 */
namespace UI.Inbox
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    using FreshMvvm;

    using Library.Common;
    using Library.Inbox;
    using Library.Users;

    using UI.Common;
    using UI.Common.AsyncCommand;
    using UI.Common.Wrappers;
    using UI.Notifications;

    using Xamarin.Forms;

    public sealed class InboxPageModel : BasePageModel, IInboxPageModel
    {
        public InboxPageModel(IGetInboxCommand getInboxCommand, INavigateToInboxDetailsCommand navigateToInboxDetailsCommand, ISidebarNotificationStore sidebarStore, ITappedNotificationStore tappedStore, IUserService userService, IAnalytics analytics) : base(analytics)
        {
            this._sidebarStore = sidebarStore;
            this._tappedStore = tappedStore;
            this._userService = userService;
            this._analytics = analytics;
            this.NavigateToInboxDetailsCommand = navigateToInboxDetailsCommand;
            this.GetInboxCommand = getInboxCommand;

            this.InboxItemTappedCommand = new Command(
                                                 (args) =>
                                                     {
                                                         // The cast assumes the tapped list item is an
                                                         // InboxItemOverview. TargetItem is assigned before
                                                         // navigating because the navigation command reads it
                                                         // back from this page model.
                                                         this.TargetItem = (InboxItemOverview)((ItemTappedEventArgs)args).Item;
                                                         this.RemoveSidebarNotification(this.TargetItem.Id);
                                                         this.NavigateToInboxDetailsCommand.Execute(this);
                                                     });

            this.SidebarNotifications = new ObservableCollection<PushNotification>();
        }

        public ObservableCollection<PushNotification> SidebarNotifications
        {
            get
            {
                return this._sidebarNotifications;
            }

            set
            {
                // This is a reference comparison, so assigning the same collection again raises no
                // change notification.
                if (this._sidebarNotifications == value)
                {
                    return;
                }

                this._sidebarNotifications = value;
                this.RaisePropertyChanged();
            }
        }

        public IEnumerable<InboxItemOverview> InboxItems
        {
            get
            {
                return this._inboxItems;
            }

            set
            {
                if (this._inboxItems == value)
                {
                    return;
                }

                this._inboxItems = value;
                this.RaisePropertyChanged();
            }
        }

        public InboxItemOverview TargetItem
        {
            get
            {
                return this._targetItem;
            }

            private set
            {
                if (this._targetItem == value)
                {
                    return;
                }

                this._targetItem = value;
                this.RaisePropertyChanged();
            }
        }

        public Command InboxItemTappedCommand { get; }

        public IGetInboxCommand GetInboxCommand
        {
            get
            {
                return this._getInboxCommand;
            }

            set
            {
                if (this._getInboxCommand == value)
                {
                    return;
                }

                this._getInboxCommand = value;
                this.RaisePropertyChanged();
            }
        }

        public bool IsForcedRefreshRequested
        {
            get
            {
                return this._isForcedRefreshRequested;
            }

            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (object.Equals(this._isForcedRefreshRequested, value))
                {
                    return;
                }

                this._isForcedRefreshRequested = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Being async void, this returns to its caller at the first await. Code that must wait for
        /// the inbox to load can call PrepareToAppearAsync directly.
        /// </summary>
        public override async void PrepareToAppear()
        {
            base.PrepareToAppear();
            await this.PrepareToAppearAsync();
        }

        public async Task PrepareToAppearAsync()
        {
            // The flag is set before GetInboxCommand runs, and that command receives this page
            // model.
            if (this._tappedStore.HasNotification() || this.SidebarNotifications.Any())
            {
                this.IsForcedRefreshRequested = true;
            }

            await this.GetInboxCommand.ExecuteAsync(this);

            // If InboxItems is still null, the tapped notification stays in the store and is
            // handled on a later appearance.
            if (this._tappedStore.HasNotification() && this.InboxItems != null)
            {
                PushNotification tappedNotification = this._tappedStore.GetNotification();
                string targetId = tappedNotification.ResourceId;
                this.TargetItem = this.InboxItems.FirstOrDefault(i => i.Id == targetId);

                // No loaded item matches the notification's resource Id. The notification's fields
                // and the user name are logged, and no navigation happens.
                if (this.TargetItem == null)
                {
                    string username = (await this._userService.GetSelf(false)).Username;
                    this._analytics.LogApiError(
                        "Zombie push notification tapped",
                        null,
                        $"NotificationId: {tappedNotification.NotificationId}, NotificationType: {tappedNotification.NotificationType}, ResourceId: {tappedNotification.ResourceId}, User: {username}");
                }
                else
                {
                    this.NavigateToInboxDetailsCommand.Execute(this);
                }

                // This runs whether or not an item was found, so the same tapped notification is
                // not handled again.
                this.RemoveSidebarNotification(targetId);
                this._tappedStore.ClearNotification();
            }
        }

        /// <summary>
        /// Only mass email and group announcement notifications are claimed by the inbox.
        /// </summary>
        public bool CanHandleNotification(PushNotification notification)
        {
            return notification.NotificationType == Library.Notifications.NotificationType.MassEmail
                   || notification.NotificationType == Library.Notifications.NotificationType.GroupAnnouncement;
        }

        public INavigateToInboxDetailsCommand NavigateToInboxDetailsCommand { get; }

        public void ClearSidebarNotifications()
        {
            // Each notification is deleted from the store first, and the collection is cleared
            // only after the loop, so the collection is not changed while it is being enumerated.
            foreach (PushNotification notification in this.SidebarNotifications)
            {
                this._sidebarStore.DeleteNotification(notification);
            }

            this.SidebarNotifications.Clear();
        }

        private void RemoveSidebarNotification(string id)
        {
            // ToList takes a snapshot, because removing items from the collection while
            // enumerating it would throw. Every notification with this resource Id is removed,
            // including duplicates.
            foreach (PushNotification pn in this.SidebarNotifications.Where(n => n.ResourceId == id).ToList())
            {
                this.SidebarNotifications.Remove(pn);
                this._sidebarStore.DeleteNotification(pn);
            }
        }

        private ObservableCollection<PushNotification> _sidebarNotifications;
        private IEnumerable<InboxItemOverview> _inboxItems;
        private InboxItemOverview _targetItem;
        private IGetInboxCommand _getInboxCommand;
        private bool _isForcedRefreshRequested;

        // Explicit interface implementations
        IPageModelCoreMethods INavigablePageModel.CoreMethods
        {
            // Forwards to the base CoreMethods, so navigation through INavigablePageModel uses the
            // same core methods as this page model.
            get
            {
                return this.CoreMethods;
            }

            set
            {
                this.CoreMethods = value;
            }
        }

        private readonly ISidebarNotificationStore _sidebarStore;

        private readonly ITappedNotificationStore _tappedStore;

        private readonly IUserService _userService;

        private readonly IAnalytics _analytics;
    }
}
