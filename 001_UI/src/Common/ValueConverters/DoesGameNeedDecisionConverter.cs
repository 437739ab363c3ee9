using System;
using Library.Games;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class DoesGameNeedDecisionConverter : IValueConverter, IMarkupExtension
    {
        /// <summary>
        /// True for the invitation statuses that wait for the official to accept or decline, the
        /// same set the New filter shows.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var status = value as InvitationStatus?;
            return status == InvitationStatus.Pending || status == InvitationStatus.Notified;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
