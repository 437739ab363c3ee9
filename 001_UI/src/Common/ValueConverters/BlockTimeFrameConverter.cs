/*
 * Formats a BlockOverview as display text, asking IsBlockAllDayValueConverterHelper first. Any
 * other value gives null, and converting back throws.
 */
using System;
using Library.Blocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class BlockTimeFrameConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// A block's time frame: "All Day", or "h:mm tt - h:mm tt".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var block = value as BlockOverview;
            if (block == null)
            {
                return null;
            }
            if (IsBlockAllDayValueConverterHelper.IsBlockAllDay(block))
            {
                return "All Day";
            }
            // In en-US, a block from 9:00 to 17:30 shows as "9:00 AM - 5:30 PM". The format
            // follows the thread's current culture, not the culture argument.
            return block.StartTime.ToString("h:mm tt") + " - " + block.EndTime.ToString("h:mm tt");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
