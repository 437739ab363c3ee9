/*
 * Runs a one-shot fade on the element it is attached to, driven by the bindable Trigger. The
 * change callback starts FadeInAndOut only for a true value while an element is attached. The
 * sequence ends by writing false back, so the next true is again a change, and a true set during a
 * running fade is ignored. Whenever the element's BindingContext changes, it is copied onto the
 * behavior, which lets Trigger bind to the same page model as the element.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UI.Common.Behaviors
{
    /// <summary>
    /// Keeps the element transparent until Trigger becomes true; then fades it in, shows it for a
    /// while, fades it out and sets Trigger back to false, which the TwoWay binding writes to the
    /// page model.
    /// </summary>
    public sealed class FadeInAndOutBehavior : Behavior<VisualElement>
    {
        /// <summary>
        /// Milliseconds for each fade. With SHOW_LENGTH's 2000 ms pause, the whole cycle takes
        /// about 250 + 2000 + 250 = 2500 ms.
        /// </summary>
        private const uint FADE_LENGTH = 250;
        private const int SHOW_LENGTH = 2000;

        private VisualElement _element;

        public static readonly BindableProperty TriggerProperty = BindableProperty.Create(nameof(Trigger), typeof(bool), typeof(FadeInAndOutBehavior), false, BindingMode.TwoWay, null, OnTriggerChanged);
        private static async void OnTriggerChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var behavior = (FadeInAndOutBehavior)bindable;
            if (!(bool)newvalue || behavior._element == null)
                return;

            await behavior.FadeInAndOut();
        }

        public bool Trigger
        {
            get { return (bool) GetValue(TriggerProperty); }
            set
            {
                if (Equals(Trigger, value))
                    return;

                SetValue(TriggerProperty, value);
                OnPropertyChanged(nameof(Trigger));
            }
        }

        private async Task FadeInAndOut()
        {
            // Kept in a local because detaching sets _element to null, which would otherwise break
            // the later fade.
            var element = _element;
            await element.FadeTo(1, FADE_LENGTH);
            await Task.Delay(SHOW_LENGTH);
            await element.FadeTo(0, FADE_LENGTH);
            Trigger = false;
        }

        protected override void OnAttachedTo(VisualElement element)
        {
            base.OnAttachedTo(element);
            _element = element;
            _element.Opacity = 0;
            _element.BindingContextChanged += SetBindingContext;
        }

        protected override void OnDetachingFrom(VisualElement element)
        {
            base.OnDetachingFrom(element);
            _element.BindingContextChanged -= SetBindingContext;
            BindingContext = null;
            _element = null;
        }

        private void SetBindingContext(object sender, EventArgs e)
        {
            BindingContext = _element.BindingContext;
        }
    }
}
