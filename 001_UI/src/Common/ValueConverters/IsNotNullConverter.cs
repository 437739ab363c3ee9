/*
 * Maps any bound value to true when it is non-null; it works one way only, as ConvertBack throws.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class IsNotNullConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension, with no
        /// resource entry.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
