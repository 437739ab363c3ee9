using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class IsGameStatusNotNormalConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// True for a game status worth showing (Canceled, Rainout, ...); a blank status or
        /// "Normal" gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var gameStatus = value as string;
            return !string.IsNullOrWhiteSpace(gameStatus) && !string.Equals(gameStatus.Trim(), "Normal", StringComparison.OrdinalIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
