/*
 * Scrolls a ListView to an item when a bound ScrollTarget is set, then resets the target to null.
 * Because of that reset, the next non-null target counts as a change even if it matches the last
 * one. The behavior copies the list view's binding context onto itself so that ScrollTarget can
 * bind to the view model.
 */
using System;
using UI.Schedule;
using Xamarin.Forms;

namespace UI.Common.Behaviors
{
    public sealed class ScrollToItemBehavior : Behavior<ListView>
    {
        private ListView _listView;

        /// <summary>
        /// The change callback, OnScrollTargetChanged, does the scrolling.
        /// </summary>
        public static readonly BindableProperty ScrollTargetProperty = BindableProperty.Create(nameof(ScrollTarget), typeof(object), typeof(ScrollToItemBehavior), null, BindingMode.OneWay,null ,OnScrollTargetChanged);
        public object ScrollTarget
        {
            get
            {
                return GetValue(ScrollTargetProperty);
            }
            set
            {
                // For object this is reference equality, so only setting the same instance again
                // is skipped.
                if (ScrollTarget == value)
                    return;
                SetValue(ScrollTargetProperty, value);
                OnPropertyChanged(nameof(ScrollTarget));
            }
        }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            _listView = bindable;
            _listView.BindingContextChanged += SetBindingContext;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            _listView.BindingContextChanged -= SetBindingContext;
            _listView = null;
            BindingContext = null;
        }

        private void SetBindingContext(object sender, EventArgs e)
        {
            BindingContext = _listView.BindingContext;
        }

        private static void OnScrollTargetChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var behavior = (ScrollToItemBehavior) bindable;

            // Setting ScrollTarget to null below runs this callback again; this check stops it
            // there.
            if (behavior.ScrollTarget != null)
            {
                // Any non-null target must be a ScheduleScrollTarget, or the cast throws. Its Day
                // is passed as the group that holds Item.
                var scheduleTarget = (ScheduleScrollTarget) behavior.ScrollTarget;
                // Scrolls the item to the top of the list, without animation.
                behavior._listView.ScrollTo(scheduleTarget.Item, scheduleTarget.Day, ScrollToPosition.Start, false);
                behavior.ScrollTarget = null;
            }
        }
    }
}
