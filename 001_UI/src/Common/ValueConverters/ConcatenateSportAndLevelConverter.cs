/*
 * Joins an IGame's sport and level into one label, skipping blanks; values that are not an IGame
 * give null.
 */
using System;
using System.Linq;
using Library.Games;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class ConcatenateSportAndLevelConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// An IGame as "Sport Level"; a blank part is left out.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var game = value as IGame;
            if (game == null)
            {
                return null;
            }
            // "Soccer" with level "U12" gives "Soccer U12". With a blank level it gives just
            // "Soccer", with no trailing space, and with both blank it gives an empty string.
            return string.Join(" ", new[] { game.Sport, game.Level }.Where(s => !string.IsNullOrWhiteSpace(s)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
