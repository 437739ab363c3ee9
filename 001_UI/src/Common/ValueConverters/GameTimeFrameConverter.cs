using System;
using Library.Games;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class GameTimeFrameConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// A game's date with its start and end time, e.g. "Sat, Mar 02, 2024 7:00 PM - 9:00 PM"; a
        /// game whose time is not announced shows "TBA" after the date.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var game = value as Library.Games.GameDetails;
            if (game == null)
            {
                return null;
            }
            var date = game.StartTime.ToString("ddd, MMM dd, yyyy");
            if (IsGameTbaConverter.IsGameTba(game))
            {
                return date + " TBA";
            }
            return date + " " + game.StartTime.ToString("h:mm tt") + " - " + game.EndTime.ToString("h:mm tt");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
