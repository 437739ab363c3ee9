/*
 * Keeps a view's IsVisible in step with the behavior's bindable IsVisible, which defaults to
 * false, so the view stays hidden until a binding sets it true. The behavior copies the attached
 * element's binding context onto itself, so its own bindings resolve against the same view model.
 */
using System;
using Xamarin.Forms;

namespace UI.Common.Behaviors
{
    public sealed class DefaultInvisibleBehavior : Behavior<VisualElement>
    {
        private VisualElement _element;

        /// <summary>
        /// The change callback pushes each new value to the element, but only while one is
        /// attached.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(DefaultInvisibleBehavior), false, BindingMode.OneWay, null, OnIsVisibleChanged);
        private static void OnIsVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var behavior = (DefaultInvisibleBehavior)bindable;
            // A value set before attach or after detach is kept only in the property; OnAttachedTo
            // applies it later.
            if (behavior._element != null)
            {
                behavior._element.IsVisible = (bool)newvalue;
            }
        }

        public bool IsVisible
        {
            get { return (bool) GetValue(IsVisibleProperty); }
            set
            {
                if (Equals(IsVisible, value))
                    return;

                SetValue(IsVisibleProperty, value);
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        protected override void OnAttachedTo(VisualElement element)
        {
            base.OnAttachedTo(element);
            _element = element;
            // The callback fires only on changes, so the current value has to be applied here when
            // attaching.
            _element.IsVisible = IsVisible;
            _element.BindingContextChanged += SetBindingContext;
        }

        protected override void OnDetachingFrom(VisualElement element)
        {
            base.OnDetachingFrom(element);
            _element.BindingContextChanged -= SetBindingContext;
            // Clearing the binding context and the element drops the behavior's links to the view
            // model and the view.
            BindingContext = null;
            _element = null;
        }

        private void SetBindingContext(object sender, EventArgs e)
        {
            BindingContext = _element.BindingContext;
        }
    }
}
