using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class BooleanInvertConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// Negates a bool; a null or non-bool value counts as false and gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(value as bool? ?? false);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
