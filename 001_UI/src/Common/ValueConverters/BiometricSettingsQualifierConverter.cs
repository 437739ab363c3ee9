/*
 * A one-way XAML converter that ignores its inputs and returns a notice that the lowercase
 * biometric capability from BiometricCapabilityIdentifier must be enabled in device settings.
 */
using System;
using Xamarin.Forms;
using UI.Login;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class BiometricSettingsQualifierConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return $"You must have {BiometricCapabilityIdentifier.LowercaseBiometricType} capability activated in your device settings in order to use these app settings.";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a two-way binding that writes back would throw here.
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
