/*
 * Backs the postgame report page. Init receives a GameDetails object and stores it through a
 * setter that raises change notification. The filing and cancel-and-pop commands come from the
 * constructor and are exposed as properties.
 */
namespace UI.PostgameReport
{
    using Common;
    using Common.Wrappers;
    using FreshMvvm;
    using Library.Common;
    using Library.Games;

    public sealed class PostgameReportPageModel : BasePageModel, IPostgameReportPageModel, INavigablePageModel
    {
        private GameDetails gameDetails;

        public UI.Common.Commands.ICancelAndPopCommand CancelAndPopCommand { get; }
        public GameDetails GameDetails
        {
            get { return this.gameDetails; }
            private set
            {
                // The check is by reference, so assigning the same instance raises nothing, while
                // an equal but distinct object still notifies.
                if (ReferenceEquals(this.gameDetails, value))
                    return;

                this.gameDetails = value;
                RaisePropertyChanged("GameDetails");
            }
        }

        public IFilePostgameReportCommand FilePostgameReportCommand { get; }

        public PostgameReportPageModel(
            IFilePostgameReportCommand fileReportCommand,
            UI.Common.Commands.ICancelAndPopCommand cancelAndPopCommand,
            IAnalytics analytics) : base(analytics)
        {
            this.CancelAndPopCommand = cancelAndPopCommand;
            this.FilePostgameReportCommand = fileReportCommand;
        }


        public override void Init(object initData)
        {
            base.Init(initData);
            // The cast throws unless initData is a GameDetails or null; null clears the stored
            // details.
            this.GameDetails = (GameDetails) initData;
        }

        /// <summary>
        /// Forwards to the base CoreMethods so the interface and the base share one object.
        /// </summary>
        IPageModelCoreMethods INavigablePageModel.CoreMethods
        {
            get { return this.CoreMethods; }
            set { this.CoreMethods = value; }
        }
    }
}
