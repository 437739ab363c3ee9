/*
 * Grid control with a bindable MessageText property that is copied into its inner label whenever
 * the property's value changes, whether it is set in code or through a binding.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.CustomElements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class SuccessMessage : Grid
    {
        public static readonly BindableProperty MessageTextProperty =
            BindableProperty.Create("MessageText",
                typeof(string),
                typeof(SuccessMessage),
                "",
                BindingMode.OneWay,
                null,
                propertyChanged: MessageTextChanged);

        public SuccessMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs as the bindable property's change callback, so the label also follows values set
        /// through bindings and not just through the setter.
        /// </summary>
        private static void MessageTextChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (SuccessMessage) bindable;
            control._successMessageLabel.Text = (string) newvalue;
        }

        public string MessageText
        {
            get => (string) GetValue(MessageTextProperty);
            set
            {
                // When the text is equal by ordinal comparison, the setter returns early and skips
                // both SetValue and the extra OnPropertyChanged.
                if (string.Equals(MessageText, value, StringComparison.Ordinal))
                    return;
                SetValue(MessageTextProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
