/*
 * Tells a binding whether a bound PostgameReportPermission is Edit or higher in the enum's numeric
 * order.
 */
using System;
using Library.Games;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class IsPostgameReportPermissionAtLeastEditConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// True when the report may be edited and filed (Edit or a higher permission).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var permission = value as PostgameReportPermission?;
            // The as cast gives null for anything but a boxed PostgameReportPermission, and a
            // lifted comparison with null is false, so null or any other type gives false.
            return permission >= PostgameReportPermission.Edit;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
