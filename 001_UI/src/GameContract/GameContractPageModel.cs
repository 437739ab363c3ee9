/*
 * Page model for showing a game's contract. Navigation passes GameDetails into Init, which stores
 * it as TargetGame. Each time the page appears, PrepareToAppear logs the view and runs
 * GetGameContractCommand with this model, and that command writes the fetched HTML into
 * GameContract. Accepting and cancelling are handled by injected commands.
 */
using UI.Common;
using Xamarin.Forms;
using Library.Common;
using Library.Games;
using UI.Common.Wrappers;
using UI.Common.Commands;

namespace UI.GameContract
{
    public sealed class GameContractPageModel : BasePageModel, IGameContractPageModel 
    {
        private IGetGameContractCommand _getGameContractCommand;
        public IGetGameContractCommand GetGameContractCommand
        {
            get
            {
                return _getGameContractCommand;
            }
            set
            {
                // Assigning the same instance is ignored, so bindings are not notified needlessly;
                // the other setters here follow the same rule.
                if (ReferenceEquals(_getGameContractCommand, value))
                {
                    return;
                }
                _getGameContractCommand = value;
                RaisePropertyChanged();
            }
        }
        public IAcceptGameContractCommand AcceptGameContractCommand { get; }
        public ICancelAndPopCommand CancelAndPopCommand { get; }
        

        private Library.Games.GameDetails _targetGame;
        public Library.Games.GameDetails TargetGame
        {
            get
            {
                return _targetGame;
            }
            set
            {
                if (ReferenceEquals(_targetGame, value))
                {
                    return;
                }
                _targetGame = value;
                RaisePropertyChanged();
            }
        }
        
        private HtmlWebViewSource _gameContract;
        public HtmlWebViewSource GameContract
        {
            get
            {
                return _gameContract;
            }
            set
            {
                if (ReferenceEquals(_gameContract, value))
                {
                    return;
                }
                _gameContract = value;
                RaisePropertyChanged();
            }
        }

        public GameContractPageModel(IGetGameContractCommand getGameContractCommand, IAcceptGameContractCommand acceptGameContractCommand, ICancelAndPopCommand cancelAndPopCommand, IAnalytics analytics) : base(analytics)
        {
            GetGameContractCommand = getGameContractCommand;
            AcceptGameContractCommand = acceptGameContractCommand;
            CancelAndPopCommand = cancelAndPopCommand;
            // Created once here because the fetch command writes into this existing object's Html
            // rather than replacing it, so GameContract must never be null.
            GameContract = new HtmlWebViewSource();
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // initData must be a GameDetails or null; any other type makes this cast throw.
            TargetGame = (Library.Games.GameDetails)initData;
        }

        public override void PrepareToAppear()
        {
            base.PrepareToAppear();
            // Runs on every appearance, so coming back to the page fetches the contract again.
            GetGameContractCommand.Execute(this);
        }
    }
}
