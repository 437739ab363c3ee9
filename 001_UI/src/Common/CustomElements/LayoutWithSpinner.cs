/*
 * An AbsoluteLayout that can cover its content with a gray overlay holding a centered, running
 * activity indicator. Setting IsSpinning to true adds the overlay as a child and fades it in to
 * 0.6 opacity over 500 ms. Setting it to false fades the overlay to 0 and then removes it. The
 * overlay is built once in the constructor and reused for each toggle.
 */
using System.Linq;
using Xamarin.Forms;

namespace UI.Common.CustomElements
{
    public sealed class LayoutWithSpinner : AbsoluteLayout
    {
        public static readonly BindableProperty IsSpinningProperty = 
            BindableProperty.Create(
                propertyName: "IsSpinning", 
                returnType: typeof(bool), 
                declaringType: typeof(LayoutWithSpinner), 
                defaultValue: false, 
                propertyChanged: OnIsSpinningPropertyChanged);

        /// <summary>
        /// The overlay stops at this opacity, so the content underneath stays partly visible while
        /// spinning.
        /// </summary>
        private const double TARGET_OPACITY = 0.6;
        private readonly AbsoluteLayout _spinnerLayout;

        public bool IsSpinning
        {
            get { return (bool)GetValue(IsSpinningProperty); }
            set
            {
                if (Equals(IsSpinning, value)) return;
                SetValue(IsSpinningProperty, value);
                OnPropertyChanged(propertyName: "IsSpinning");
            }
        }

        private static async void OnIsSpinningPropertyChanged(
            BindableObject bindable, 
            object oldvalue, 
            object newvalue)
        {
            var ctrl = (LayoutWithSpinner)bindable;

            if ((bool)newvalue)
            {
                // The overlay is added before the fade so the fade-in is seen; it goes to the end
                // of Children, which draws it above the earlier children.
                ctrl.Children.Add(ctrl._spinnerLayout);
                await ctrl._spinnerLayout.FadeTo(TARGET_OPACITY, 500, Easing.Linear);
            }
            else
            {
                await ctrl._spinnerLayout.FadeTo(0, 500, Easing.Linear);
                // Removal waits for the fade-out to finish, so the overlay does not vanish
                // abruptly.
                ctrl.Children.Remove(ctrl._spinnerLayout);
            }
        }

        public LayoutWithSpinner()
        {
            // The overlay starts at opacity 0, so the first fade-in begins from fully transparent.
            _spinnerLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.Gray,
                Opacity = 0,
                IsVisible = true
            };

            var spinner = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            // With all-proportional flags, bounds (0, 0, 1, 1) stretch the indicator and the
            // overlay over the whole layout, and the indicator is centered within them.
            SetLayoutFlags(spinner, AbsoluteLayoutFlags.All);
            SetLayoutBounds(spinner, new Rectangle(0, 0, 1, 1));

            SetLayoutFlags(_spinnerLayout, AbsoluteLayoutFlags.All);
            SetLayoutBounds(_spinnerLayout, new Rectangle(0, 0, 1, 1));

            _spinnerLayout.Children.Add(spinner);
        }
    }
}
