/*
 * Builds a one-line place label from an IGame's site and subsite names; values that are not an
 * IGame give null.
 */
using System;
using Library.Games;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class ConcatenateSiteAndSubsiteConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// An IGame as "Site - Subsite", or the site alone when there is no subsite.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var game = value as IGame;
            if (game == null)
            {
                return null;
            }
            // A whitespace-only subsite counts as missing: site "North Park" with subsite " "
            // gives "North Park", and with "Field 2" gives "North Park - Field 2".
            if (string.IsNullOrWhiteSpace(game.SubsiteName))
            {
                return game.SiteName;
            }
            return game.SiteName + " - " + game.SubsiteName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
