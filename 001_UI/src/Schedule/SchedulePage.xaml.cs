/*
 * Builds the item templates for the schedule screen and hands out their content through small
 * loader classes. The constructor makes four reusable templates for games and blocks. Each comes
 * in a cell form wrapped in a ViewCell, and a row form made of a plain layout with a tap gesture
 * and a one-pixel divider. The no-items and day-header content is built fresh on each load. Row
 * taps and the no-items text bind to the view model of whatever list _fullScheduleList holds when
 * the content is created. Each loader reads its templates from the page in its root field, so root
 * must be set before LoadDataTemplate is called.
 */
using Corcav.Behaviors;
using FFImageLoading.Svg.Forms;
using Library;
using UI.Common.CustomElements;
using UI.Common.ValueConverters;
using UI.Schedule.Calendar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Schedule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulePage : BaseContentPage
    {
        /// <summary>
        /// Made once in the constructor and shared by every item; the loaders call CreateContent on
        /// them to get a new view for each item.
        /// </summary>
        private readonly DataTemplate _gameTemplate;
        private readonly DataTemplate _gameRowTemplate;
        private readonly DataTemplate _blockTemplate;
        private readonly DataTemplate _blockRowTemplate;
        /// <summary>
        /// Source for the tap-command and no-items bindings. The template lambdas read this field
        /// when content is created, not when the templates are made, so they pick up its value at
        /// that time.
        /// </summary>
        private ListView _fullScheduleList;

        public SchedulePage()
        {
            InitializeComponent();

            _gameTemplate = new DataTemplate(() =>
            {
                var result = new ViewCell();

                var gameCell = new GameCell();
                // Binding to "." makes the cell's BindingContext the list item itself, so GameCell
                // binds against the game object.
                gameCell.SetBinding(BindingContextProperty, new Binding("."));

                result.View = gameCell;

                return result;
            });

            _gameRowTemplate = new DataTemplate(() =>
            {
                StackLayout rootLayout = new StackLayout()
                {
                    Spacing = 0
                };

                //Register the tap gesture
                var tapGestureRecognizer = new TapGestureRecognizer();
                // Binds through the list's BindingContext rather than the item's, so the tap
                // reaches the page-level ScheduleItemTappedCommand; the next line passes the
                // tapped item as its parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ScheduleItemTappedCommand", source: _fullScheduleList));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var gameCell = new GameCell();
                gameCell.GestureRecognizers.Add(tapGestureRecognizer);
                gameCell.SetBinding(BindingContextProperty, new Binding("."));
                rootLayout.Children.Add(gameCell);

                // The colour is read straight from the application dictionary, so a page-level
                // lightGreyDivider is ignored here, unlike in CreateNoItemsTodayDividedTemplate.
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

                // BlockCell is hosted in an AbsoluteLayout inside the ViewCell, whereas the game
                // cell is the ViewCell's view directly.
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
                var tapGestureRecognizer = new TapGestureRecognizer();
                // Same command routing as the game row: the list view model's command, with the
                // tapped block as its parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ScheduleItemTappedCommand", source: _fullScheduleList));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var blockCell = new BlockCell();
                blockCell.GestureRecognizers.Add(tapGestureRecognizer);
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

            ForceLayout();
        }

        /// <summary>
        /// Returns a new template on each call, so every load builds a fresh label. The label sits
        /// inside a ViewCell with padding of 10 on the sides and 5 above and below, for list use.
        /// </summary>
        private DataTemplate CreateNoItemsTodayCellTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = CreateNoItemsTodayLabel();
                return new ViewCell
                {
                    View = new ContentView
                    {
                        Padding = new Thickness(10, 5, 10, 5),
                        Content = label
                    }
                };
            });
        }

        /// <summary>
        /// Row form of the no-items message. It uses a plain StackLayout instead of a ViewCell,
        /// moves the padding onto the label's margin, and adds a one-pixel divider below.
        /// </summary>
        private DataTemplate CreateNoItemsTodayDividedTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = CreateNoItemsTodayLabel();
                label.Margin = new Thickness(10, 5, 10, 5);

                var divider = new BoxView
                {
                    HeightRequest = 1,
                    Color = (Color)FindResource("lightGreyDivider")
                };

                var layout = new StackLayout { Spacing = 0 };
                layout.Children.Add(label);
                layout.Children.Add(divider);
                return layout;
            });
        }

        private Label CreateNoItemsTodayLabel()
        {
            var label = new Label();
            // The text comes from the filter option on the list's view model, turned into a
            // message by NoItemsTodayTextConverter, so it follows changes to the filter.
            label.SetBinding(Label.TextProperty, new Binding("BindingContext.ScheduleFilterOption", converter: new NoItemsTodayTextConverter(), source: _fullScheduleList));
            label.Style = (Style)FindResource("smallText");
            label.VerticalOptions = LayoutOptions.CenterAndExpand;
            return label;
        }

        /// <summary>
        /// Looks in the page's own resources first. It falls back to the application-wide
        /// dictionary when the page has no resources or lacks the key.
        /// </summary>
        private object FindResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        private View CreateDayGroupHeader()
        {
            var label = new Label();
            // Bound against the group object's ScheduleDate. The format gives the short weekday,
            // short month, two-digit day and a year of at least three digits.
            label.SetBinding(Label.TextProperty, new Binding("ScheduleDate", stringFormat: "{0:ddd, MMM dd, yyy}"));
            label.Style = (Style)FindResource("listDateHeaderLabel");
            label.VerticalOptions = LayoutOptions.CenterAndExpand;
            return new ContentView
            {
                Padding = new Thickness(10, 0, 0, 0),
                Content = label
            };
        }

        /// <summary>
        /// Loaders named by InitializeComponent (SchedulePage.xaml.g.cs), one per template. They run
        /// when a template's content is made, after the constructor has made the templates.
        /// </summary>
        private abstract class TemplateLoader
        {
            internal SchedulePage root;

            internal abstract object LoadDataTemplate();
        }

        private sealed class ListGameTemplateLoader : TemplateLoader
        {
            /// <summary>
            /// Each call makes a new view from the shared template; nothing is cached between
            /// items.
            /// </summary>
            internal override object LoadDataTemplate() => root._gameTemplate.CreateContent();
        }

        private sealed class CalendarGameTemplateLoader : TemplateLoader
        {
            internal override object LoadDataTemplate() => root._gameRowTemplate.CreateContent();
        }

        private sealed class ListBlockTemplateLoader : TemplateLoader
        {
            internal override object LoadDataTemplate() => root._blockTemplate.CreateContent();
        }

        private sealed class CalendarBlockTemplateLoader : TemplateLoader
        {
            internal override object LoadDataTemplate() => root._blockRowTemplate.CreateContent();
        }

        private sealed class ListNoItemsTemplateLoader : TemplateLoader
        {
            /// <summary>
            /// Builds a whole new DataTemplate on every call before creating its content.
            /// </summary>
            internal override object LoadDataTemplate() => root.CreateNoItemsTodayCellTemplate().CreateContent();
        }

        private sealed class CalendarNoItemsTemplateLoader : TemplateLoader
        {
            internal override object LoadDataTemplate() => root.CreateNoItemsTodayDividedTemplate().CreateContent();
        }

        private sealed class ListDayGroupHeaderTemplateLoader : TemplateLoader
        {
            /// <summary>
            /// The height resource is unboxed straight to double, so it must be stored as a double;
            /// an int value would throw an InvalidCastException.
            /// </summary>
            internal override object LoadDataTemplate() => new ViewCell
            {
                Height = (double)root.FindResource("groupHeaderHeight"),
                View = root.CreateDayGroupHeader()
            };
        }
    }
}
