using Corcav.Behaviors;
using FFImageLoading.Svg.Forms;
using Library;
using Library.Schedule.Shared;
using Library.Shared;
using Library.Shared.Utility;
using UI.Common.CustomElements;
using UI.Common.Forms;
using UI.Schedule.Calendar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DayOfWeek = System.DayOfWeek;

namespace UI.Schedule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulePage : BaseContentPage
    {
        private readonly DataTemplate _gameTemplate;
        private readonly DataTemplate _gameRowTemplate;
        private readonly DataTemplate _blockTemplate;
        private readonly DataTemplate _blockRowTemplate;

        public SchedulePage()
        {
            InitializeComponent();

            _gameTemplate = new DataTemplate(() =>
            {
                var result = new ViewCell();

                var gameCell = new GameCell();
                gameCell.SetBinding(BindingContextProperty, new Binding("."));

                result.View = gameCell;

                return result;
            });

            // Row templates return a plain layout with a tap recognizer and divider; the cell
            // templates above wrap the same cells in a ViewCell with neither.
            _gameRowTemplate = new DataTemplate(() =>
            {
                // Spacing 0 keeps the one-unit divider directly under the cell with no gap between
                // them.
                StackLayout rootLayout = new StackLayout()
                {
                    Spacing = 0
                };

                //Register the tap gesture
                var tapGestureReconizer = new TapGestureRecognizer();
                // The command binds to the list's BindingContext rather than the row's, because
                // the row's BindingContext is the schedule item itself; the item is passed as the
                // parameter instead.
                tapGestureReconizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ScheduleItemTappedCommand", source: _fullScheduleList));
                tapGestureReconizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var gameCell = new GameCell();
                gameCell.GestureRecognizers.Add(tapGestureReconizer);
                gameCell.SetBinding(BindingContextProperty, new Binding("."));
                rootLayout.Children.Add(gameCell);

                var divider = new BoxView()
                {
                    HeightRequest = 1,
                    Color = (Color)Application.Current.Resources["lightGreyDivider"]
                };
                rootLayout.Children.Add(divider);

                return rootLayout;
            });

            _blockTemplate = new DataTemplate(() =>
            {
                var result = new ViewCell();

                var blockCell = new BlockCell();
                blockCell.SetBinding(BindingContextProperty, new Binding("."));

                // The block cell sits inside an AbsoluteLayout rather than being the ViewCell's
                // view directly.
                var rootLayout = new AbsoluteLayout();
                rootLayout.Children.Add(blockCell);

                result.View = rootLayout;

                return result;
            });

            _blockRowTemplate = new DataTemplate(() =>
            {
                StackLayout rootLayout = new StackLayout()
                {
                    Spacing = 0
                };

                //Register the tap gesture
                var tapGestureReconizer = new TapGestureRecognizer();
                tapGestureReconizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ScheduleItemTappedCommand", source: _fullScheduleList));
                tapGestureReconizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var blockCell = new BlockCell();
                blockCell.GestureRecognizers.Add(tapGestureReconizer);
                blockCell.SetBinding(BindingContextProperty, new Binding("."));
                rootLayout.Children.Add(blockCell);

                var divider = new BoxView()
                {
                    HeightRequest = 1,
                    Color = (Color)Application.Current.Resources["lightGreyDivider"]
                };
                rootLayout.Children.Add(divider);

                return rootLayout;
            });

            // Group headers show the Key of each group's Key object.
            _fullScheduleList.GroupDisplayBinding = new Binding("Key.Key");

            ForceLayout();
        }

        public override void OnDidAppear()
        {
            base.OnDidAppear();
            // On Sunday the page scrolls to Monday instead of Sunday. The local time is read
            // twice, so the two reads could fall on different days around midnight.
            this.ScrollToDay(DateTimeExtensions.GetLocalTimeDateTimeOffset(App.TimeZone).DayOfWeek == DayOfWeek.Sunday ? Library.Shared.Utility.DateTimeExtensions.DaysOfTheWeek.Monday : DateTimeExtensions.GetLocalTimeDateTimeOffset(App.TimeZone).DayOfWeek.ToDaysOfTheWeek(), false);
            // Runs after the scroll so the shown items are checked with the day's position already
            // set.
            this.CheckItemsToshow();
        }
    }
}
