using UI.Common.CustomElements;
using UI.Common.Extensions;
using UI.Common.ValueConverters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Schedule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulePage : BaseContentPage
    {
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

        private DataTemplate CreateNoItemsTodayDividedTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = CreateNoItemsTodayLabel();
                // Margin stands in for the padding the cell template gets from its ContentView.
                label.Margin = new Thickness(10, 5, 10, 5);

                var divider = new BoxView
                {
                    HeightRequest = 1,
                    Color = (Color)FindResource("lightGreyDivider")
                };

                // Spacing 0 keeps the divider directly beneath the label.
                var layout = new StackLayout { Spacing = 0 };
                layout.Children.Add(label);
                layout.Children.Add(divider);
                return layout;
            });
        }

        private Label CreateNoItemsTodayLabel()
        {
            var label = new Label();
            // The binding's source is _fullScheduleList, not this label's own context, so the path
            // goes through its BindingContext; the text follows the list's filter option even when
            // the template's item carries none.
            label.SetBinding(Label.TextProperty, new Binding("BindingContext.ScheduleFilterOption", converter: new NoItemsTodayTextConverter(), source: _fullScheduleList));
            label.Style = (Style)FindResource("smallText");
            label.VerticalOptions = LayoutOptions.CenterAndExpand;
            return label;
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's; a key missing from both
        /// makes the application lookup throw.
        /// </summary>
        private object FindResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
