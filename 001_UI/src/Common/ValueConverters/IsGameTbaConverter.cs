using System;
using Library.Games;
using Library.Schedule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class IsGameTbaConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// True when the game's start time is not announced; the parameter "invert" negates the
        /// result, for the label that shows the time.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isTba = IsGameTba(value as IScheduleItem);
            return string.Equals(parameter as string, "invert", StringComparison.OrdinalIgnoreCase) ? !isTba : isTba;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;

        /// <summary>
        /// A hold date (a game whose date is held while its time is still open) or a start at
        /// midnight, which is also what the mapper gives a start time it cannot read, is TBA.
        /// </summary>
        public static bool IsGameTba(IScheduleItem game)
        {
            if (game == null)
            {
                return false;
            }
            var isHoldDate = (game as GameOverview)?.IsHoldDate ?? (game as Library.Games.GameDetails)?.IsHoldDate ?? false;
            return isHoldDate || game.StartTime.TimeOfDay == TimeSpan.Zero;
        }
    }
}
