/*
 * A XAML converter that returns true when the bound integer is at least the converter parameter
 * parsed as an integer.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class IntegerGreaterThanOrEqualValueConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or non-int values count as 0, so null with parameter "-1" gives true, while 2
            // with parameter "3" gives false.
            var sourceValue = value as int? ?? 0;
            if (parameter != null)
            {
                int targetValue;
                if (int.TryParse(parameter.ToString(), out targetValue))
                {
                    return sourceValue >= targetValue;
                }
            }
            // Reached when the parameter is null or does not parse as an integer.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
