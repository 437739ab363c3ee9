/*
 * Links keyboard focus to visibility: when the attached element becomes visible it takes focus,
 * and when it is hidden it gives focus up. The behavior starts listening for property changes only
 * after the element's binding context changes, and it copies that context onto itself.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace UI.Common.Behaviors
{
    public sealed class TieIsVisibleToFocusBehavior : Behavior<VisualElement>
    {
        private VisualElement _element;

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _element = bindable;
            bindable.BindingContextChanged += OnTargetBindingContextChanged;
        }

        private void OnTargetBindingContextChanged(object sender, System.EventArgs eventArgs)
        {
            BindingContext = _element.BindingContext;
            // Removing the handler before adding it keeps a single subscription however often the
            // binding context changes; removing a handler that was never added does nothing.
            _element.PropertyChanged -= OnTargetElementPropertyChanged;
            _element.PropertyChanged += OnTargetElementPropertyChanged;
        }

        private void OnTargetElementPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only IsVisible changes matter; all other property changes on the element are
            // ignored.
            if (propertyChangedEventArgs.PropertyName == nameof(VisualElement.IsVisible))
            {
                if (_element.IsVisible)
                    _element.Focus();
                else 
                    _element.Unfocus();
            }
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnTargetBindingContextChanged;
            // Stops the focus handling on the detached element before the reference is dropped.
            _element.PropertyChanged -= OnTargetElementPropertyChanged;

            _element = null;
            BindingContext = null;
        }
    }
}
