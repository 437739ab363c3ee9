/*
 * Picks the message for an empty schedule today. It returns either a plain message or one that
 * names the active filter and tells the user where to change it.
 */
using Xamarin.Forms;
using Library.Games;
using System;
using UI.Schedule;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public class NoItemsTodayTextConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var source = value as ScheduleFilterOption;
            // A null value, a value that is not a ScheduleFilterOption, or the All filter gets the
            // plain message, because no filter is narrowing the list.
            if (source != null && source.FilterType != GameFilterType.All)
            {
                var selectedDisplayText = source.SelectedDisplayText;
                // On Android the filter text is uppercased in the message; other platforms keep it
                // as it is.
                var displayText = (Device.RuntimePlatform == "Android" ? selectedDisplayText.ToUpper() : selectedDisplayText);
                return "You have no events today based on your current filter. Tap \"" + displayText + "\" on the top bar to choose another filter.";
            }
            return "You have no events today.";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
