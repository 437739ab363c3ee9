/*
 * Formats a bound decimal as currency with a leading sign; any other type, including double or
 * int, gives null.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class TransactionAmountWithSignConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// A decimal amount as signed currency, e.g. 5 gives "+$5.00" and -3.5 gives "-$3.50"; zero
        /// has no sign.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is decimal))
            {
                return null;
            }
            var amount = (decimal) value;
            var sign = amount > 0 ? "+" : amount < 0 ? "-" : "";
            // The sign is added by hand to the absolute value, so cultures that format negatives
            // in parentheses still show a minus. The symbol and decimals come from the thread's
            // culture, not the culture argument.
            return sign + Math.Abs(amount).ToString("C");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
