/*
 * Turns a bound exception into display text: an AggregateException gives all its leaf messages,
 * any other exception its own Message, and non-exceptions give null.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class AggregateExceptionFlattenConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// A command's AggregateException becomes the messages of its inner exceptions, one a line;
        /// no exception gives null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var exception = value as AggregateException;
            if (exception == null)
            {
                return (value as Exception)?.Message;
            }
            // Flatten lifts exceptions nested in inner aggregates to one level, so an aggregate
            // holding errors A and B, even with B inside another aggregate, shows as A and B on
            // two lines.
            return string.Join("\n", exception.Flatten().InnerExceptions.Select(e => e.Message));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
