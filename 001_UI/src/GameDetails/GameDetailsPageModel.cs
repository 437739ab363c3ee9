/*
 * Page model for one game's detail screen. Init stores the GameOverview handed over by navigation,
 * and PrepareToAppear fetches the full GameDetails only while none are loaded. The injected
 * command objects do the real work: each receives this page model as its parameter and reads state
 * from it, so state such as TappedUser or MapTarget is assigned before the matching command runs.
 * The accept button either opens the contract step or accepts directly. When a child page pops
 * back, ReverseInit either accepts the game or pops this page as well.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using FreshMvvm;
using Library.Common;
using Library.Games;
using UI.Common;
using UI.Common.Commands;
using UI.Common.Wrappers;
using UI.ContactDetails;
using UI.DeclineGame;
using UI.GameContract;
using UI.PostgameReport;
using Xamarin.Forms;

namespace UI.GameDetails
{
    public sealed class GameDetailsPageModel : BasePageModel, IGameDetailsPageModel, IContactDetailsNavigationSource
    {
        /// <summary>
        /// Unlike the other injected commands, this one has a public setter that raises
        /// PropertyChanged.
        /// </summary>
        private INavigateToGameContractCommand _navigateToGameContractCommand;

        public INavigateToGameContractCommand NavigateToGameContractCommand
        {
            get { return _navigateToGameContractCommand; }
            set
            {
                // The reference comparison skips redundant PropertyChanged events when the same
                // instance is assigned again; the other setters below follow the same rule.
                if (_navigateToGameContractCommand == value)
                {
                    return;
                }
                _navigateToGameContractCommand = value;
                RaisePropertyChanged();
            }
        }

        public INavigateToPostgameReportCommand NavigateToPostgameReportCommand { get; }

        private GameOverview _gameOverview;

        /// <summary>
        /// Only Init assigns this. GetGameDetailsCommand later reads it as the key for loading
        /// GameDetails.
        /// </summary>
        public GameOverview GameOverview
        {
            get { return _gameOverview; }
            private set
            {
                if (_gameOverview == value)
                {
                    return;
                }
                _gameOverview = value;
                RaisePropertyChanged();
            }
        }

        public IGetGameDetailsCommand GetGameDetailsCommand { get; }

        private Library.Games.GameDetails _gameDetails;

        /// <summary>
        /// The setter is public because GetGameDetailsCommand assigns it through
        /// IGameDetailsPageModel. A null value means the details are not loaded yet, and
        /// PrepareToAppear uses that to decide whether to fetch.
        /// </summary>
        public Library.Games.GameDetails GameDetails
        {
            get { return _gameDetails; }
            set
            {
                if (_gameDetails == value)
                {
                    return;
                }
                _gameDetails = value;
                RaisePropertyChanged();
            }
        }

        public IAcceptGameCommand AcceptGameCommand { get; }
        public INavigateToDeclineGameCommand NavigateToDeclineGameCommand { get; }

        private Command _acceptGameButtonCommand;

        /// <summary>
        /// Built in the constructor, where it is bound to the choice between the contract step and
        /// direct acceptance.
        /// </summary>
        public Command AcceptGameButtonCommand
        {
            get { return _acceptGameButtonCommand; }
            set
            {
                if (_acceptGameButtonCommand == value)
                {
                    return;
                }
                _acceptGameButtonCommand = value;
                RaisePropertyChanged();
            }
        }

        public IOpenMapToAddressCommand OpenMapToAddressCommand { get; }

        private Library.Contacts.UserOverview _tappedUser;

        /// <summary>
        /// Holds the user last tapped in the team list. It is assigned just before
        /// NavigateToContactDetailsCommand runs, so that command can read it from this instance.
        /// </summary>
        public Library.Contacts.UserOverview TappedUser
        {
            get { return _tappedUser; }
            private set
            {
                if (_tappedUser == value)
                {
                    return;
                }
                _tappedUser = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Triggered when a member of the team is tapped
        /// </summary>
        public System.Windows.Input.ICommand ContactTappedCommand { get; }

        /// <summary>
        /// Navigates to the details page for a given relationship
        /// </summary>
        public INavigateToContactDetailsCommand NavigateToContactDetailsCommand { get; }

        public ITextAllPartnersCommand TextAllPartnersCommand { get; }

        /// <summary>
        /// This cast throws InvalidCastException when the previous page model does not implement
        /// ISchedulePageModel. A null previous page model yields null.
        /// </summary>
        public UI.Schedule.ISchedulePageModel SchedulePageModel => (UI.Schedule.ISchedulePageModel) PreviousPageModel;

        public System.Windows.Input.ICommand GetDirectionsTappedCommand { get; }

        private Library.Contacts.IAddressedEntity _mapTarget;

        /// <summary>
        /// Holds the entity passed to GetDirectionsTappedCommand, for OpenMapToAddressCommand to
        /// read.
        /// </summary>
        public Library.Contacts.IAddressedEntity MapTarget
        {
            get { return _mapTarget; }
            set
            {
                if (_mapTarget == value)
                {
                    return;
                }
                _mapTarget = value;
                RaisePropertyChanged();
            }
        }

        private int _totalAcceptedGames;

        public int TotalAcceptedGames
        {
            get { return _totalAcceptedGames; }
            set
            {
                // Equals boxes both ints. PropertyChanged fires only when the count actually
                // changes.
                if (Equals(_totalAcceptedGames, value))
                {
                    return;
                }
                _totalAcceptedGames = value;
                RaisePropertyChanged();
            }
        }

        private bool _gameAcceptedSuccessMessageTrigger;

        /// <summary>
        /// PropertyChanged fires only on a real change. Setting true twice in a row notifies once,
        /// so the value must go back to false before it can fire again.
        /// </summary>
        public bool GameAcceptedSuccessMessageTrigger
        {
            get { return _gameAcceptedSuccessMessageTrigger; }
            set
            {
                if (Equals(_gameAcceptedSuccessMessageTrigger, value))
                {
                    return;
                }
                _gameAcceptedSuccessMessageTrigger = value;
                RaisePropertyChanged();
            }
        }

        public GameDetailsPageModel(
            IGetGameDetailsCommand getGameDetailsCommand,
            IAcceptGameCommand acceptGameCommand,
            INavigateToDeclineGameCommand navigateToDeclineGameCommand,
            INavigateToContactDetailsCommand navigateToContactDetailsCommand,
            ITextAllPartnersCommand textAllCommand,
            IOpenMapToAddressCommand openMapToAddressCommand,
            INavigateToPostgameReportCommand navigateToPostgameReportCommand,
            INavigateToGameContractCommand navigateToGameContractCommand,
            IAnalytics analytics)
            : base(analytics)
        {
            NavigateToGameContractCommand = navigateToGameContractCommand;
            NavigateToPostgameReportCommand = navigateToPostgameReportCommand;
            OpenMapToAddressCommand = openMapToAddressCommand;

            NavigateToDeclineGameCommand = navigateToDeclineGameCommand;
            GetGameDetailsCommand = getGameDetailsCommand;

            AcceptGameCommand = acceptGameCommand;

            NavigateToContactDetailsCommand = navigateToContactDetailsCommand;
            TextAllPartnersCommand = textAllCommand;

            // This reads GameDetails.HasContract, so it depends on the details having been loaded
            // by PrepareToAppear.
            AcceptGameButtonCommand = new Command(o =>
            {
                // A game with a contract goes through the contract page first. When a child page
                // returns a bool, ReverseInit then runs AcceptGameCommand.
                if (GameDetails.HasContract)
                {
                    NavigateToGameContractCommand.Execute(this);
                }
                else
                {
                    AcceptGameCommand.Execute(this);
                }
            });
            ContactTappedCommand = new Command(o =>
            {
                // The parameter must be a UserOverview, or the cast throws. Entries with a null Id
                // are ignored and open nothing.
                var user = (Library.Contacts.UserOverview) o;

                if (user.Id == null)
                {
                    return;
                }

                // The tapped user is stored before the command runs, because the command receives
                // only this page model.
                TappedUser = user;
                NavigateToContactDetailsCommand.Execute(this);
            });

            GetDirectionsTappedCommand = new Command(o =>
            {
                // The parameter must implement IAddressedEntity. It is stored first so the map
                // command can read the target from this instance.
                MapTarget = (Library.Contacts.IAddressedEntity) o;
                OpenMapToAddressCommand.Execute(this);
            });
        }
        
        /// <summary>
        /// Any bool returned by the child page, true or false alike, passes the `is bool` test and
        /// triggers acceptance. Any other data, including null, pops this page and hands that data
        /// back.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is bool)
            {
                AcceptGameCommand.Execute(this);
            }
            else
            {
                await PopWithScheduleChangeEvent(returnedData);
            }
        }

        public async Task PopWithScheduleChangeEvent(object returnedData)
        {
            // In FreshMvvm's PopPageModel these arguments are the data, modal = false and animate
            // = true. The returned data goes to the previous page model's ReverseInit.
            await CoreMethods.PopPageModel(returnedData, false, true);
        }
        
        public override void Init(object initData)
        {
            base.Init(initData);

            // The init data must be a GameOverview. Any other type throws InvalidCastException.
            GameOverview = (GameOverview) initData;
        }

        public override void PrepareToAppear()
        {
            base.PrepareToAppear();

            // Fetching only while GameDetails is null stops a refetch every time the page
            // reappears, for example after returning from a child page.
            if (GameDetails == null)
            {
                GetGameDetailsCommand.Execute(this);
            }

        }
    }
}
