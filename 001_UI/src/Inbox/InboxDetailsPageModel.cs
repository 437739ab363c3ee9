/*
 * View model for one inbox item's detail page. Init takes the InboxItemOverview passed in, marks
 * it read and exposes it, and PrepareToAppear then runs DetailsCommand with this model. Setting
 * ItemDetails copies the message HTML into one HtmlWebViewSource, created once and shared with the
 * view. WebNavigationTriggeredCommand opens link navigations with the device and cancels them in
 * the web view.
 */
using System.Runtime.CompilerServices;

using Library.Common;
using Library.Inbox;

using UI.Common;
using UI.Common.Wrappers;

using Xamarin.Forms;

namespace UI.Inbox
{
    public sealed class InboxDetailsPageModel : BasePageModel,
                                                IInboxDetailsPageModel
    {
        InboxItemOverview _itemOverview;
        InboxItemDetails _itemDetails;
        /// <summary>
        /// Becomes true after the first navigation event on platforms other than Android, so that
        /// event is allowed through.
        /// </summary>
        bool _isLoadediOS;

        public InboxItemOverview ItemOverview
        {
            get { return _itemOverview; }
            private set
            {
                if (_itemOverview == value) return;

                _itemOverview = value;
                RaisePropertyChanged(nameof(ItemOverview));
            }
        }
        public HtmlWebViewSource HtmlWebViewSource { get; }
        public InboxItemDetails ItemDetails
        {
            get { return _itemDetails; }
            set
            {
                if (_itemDetails == value) return;

                _itemDetails = value;
                // Keeps the displayed HTML in step with the details each time they change.
                HtmlWebViewSource.Html = _itemDetails.Message;
                RaisePropertyChanged(nameof(ItemDetails));
            }
        }
        public IGetInboxItemDetailsCommand DetailsCommand { get; }
        public Command WebNavigationTriggeredCommand { get; }

        public InboxDetailsPageModel(IGetInboxItemDetailsCommand detailsCommand, IDeviceWrapper device, IAnalytics analytics)
                : base(analytics)
        {
            DetailsCommand = detailsCommand;

            HtmlWebViewSource = new HtmlWebViewSource();

            WebNavigationTriggeredCommand = new Command((a) => {
                if (device.OS == "Android" || _isLoadediOS) {
                    WebNavigatingEventArgs args = (WebNavigatingEventArgs)a;
                    device.OpenUri(args.Url);
                    // Cancelling keeps the web view on the message while the link opens through
                    // the device.
                    args.Cancel = true;
                }
                else
                    _isLoadediOS = true;
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            InboxItemOverview overview = (InboxItemOverview)initData;
            // The item is marked read as soon as its details page is initialised.
            overview.IsUnread = false;
            ItemOverview = overview;
        }

        public override void PrepareToAppear()
        {
            base.PrepareToAppear();

            // Runs on each appearance, so the details are requested again every time.
            DetailsCommand.Execute(this);
        }
    }
}
