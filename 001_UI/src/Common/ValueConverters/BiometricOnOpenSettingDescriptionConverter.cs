/*
 * A one-way XAML converter that ignores the bound value and parameter and returns a prompt built
 * around the lowercase biometric type text from BiometricCapabilityIdentifier.
 */
using System;
using Xamarin.Forms;
using UI.Login;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class BiometricOnOpenSettingDescriptionConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return $"Require {BiometricCapabilityIdentifier.LowercaseBiometricType} whenever PelsaRen opens:";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension, without a
        /// resource entry.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
