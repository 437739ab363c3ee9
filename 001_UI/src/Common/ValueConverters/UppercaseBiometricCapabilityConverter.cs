/*
 * A one-way XAML converter that ignores its inputs and returns
 * BiometricCapabilityIdentifier.UppercaseBiometricType, so XAML can bind that static text through
 * a converter.
 */
using System;
using Xamarin.Forms;
using UI.Login;
using Xamarin.Forms.Xaml;

namespace UI.Common.ValueConverters
{
    public sealed class UppercaseBiometricCapabilityConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return BiometricCapabilityIdentifier.UppercaseBiometricType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets the converter be used inline as a XAML markup extension.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
