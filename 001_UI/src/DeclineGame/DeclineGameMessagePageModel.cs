/*
 * Page model for declining a game: it holds the game passed in as navigation data and the reason
 * the user types. Init casts the navigation data to GameDetails. Each change to DeclineReason
 * makes the decline command re-check whether it can run, then notifies the view. The FreshMvvm
 * core navigation methods are exposed through the INavigablePageModel interface, so commands can
 * navigate from this page.
 */
using System;
using FreshMvvm;
using Library.Common;
using Library.Games;
using UI.Common;
using UI.Common.Wrappers;

namespace UI.DeclineGame
{
    public sealed class DeclineGameMessagePageModel : BasePageModel, IDeclineGameMessagePageModel
    {
		public IDeclineGameCommand DeclineGameCommand { get; }

        private Library.Games.GameDetails _gameDetails;
        public Library.Games.GameDetails GameDetails
        {
            get { return _gameDetails; }
            private set
            {
                if (_gameDetails == value)
                    return;
                _gameDetails = value;
                RaisePropertyChanged();
            }
        }

        private string _declineReason;
        public string DeclineReason
        {
            get { return _declineReason; }
            set
            {
                // The comparison is ordinal and case-sensitive, so "Late" and "late" count as
                // different reasons and both trigger a re-check.
                if (string.Equals(_declineReason, value, StringComparison.Ordinal))
                    return;
                _declineReason = value;
                // The command is re-checked before the property change is raised, so its enabled
                // state is already refreshed when bindings read the new reason.
                OnDeclineReasonChanged();
                RaisePropertyChanged();
            }
        }

        public DeclineGameMessagePageModel(IDeclineGameCommand declineGameCommand, IAnalytics analytics) : base(analytics)
        {
            DeclineGameCommand = declineGameCommand;
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // A non-null object of any other type throws InvalidCastException here, while null
            // simply leaves GameDetails null.
            GameDetails = (Library.Games.GameDetails)initData;
        }

        void OnDeclineReasonChanged()
        {
            DeclineGameCommand.ChangeCanExecute();
        }

        #region INavigablePageModel implementation
        /// <summary>
        /// Explicit implementation that only forwards to the base CoreMethods, so the interface and
        /// the base class share one navigation object.
        /// </summary>
        IPageModelCoreMethods INavigablePageModel.CoreMethods
        {
            get { return CoreMethods; }
            set { CoreMethods = value; }
        }
        #endregion
    }
}
