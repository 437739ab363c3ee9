/*
 * Stops a ListView from keeping a selected row by clearing the selection each time one is made, so
 * a tapped row does not stay highlighted.
 */
using Xamarin.Forms;

namespace UI.Common.Behaviors
{
    public class NoTapListViewBehavior : Behavior<ListView>
    {
        private ListView _listView;

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            _listView = bindable;
            //Warning: http://stackoverflow.com/questions/14505248/how-do-you-disable-row-selection-style-clicking-in-listview-in-xamarin-forms
            _listView.ItemSelected += UnselectListItem;
        }

        /// <summary>
        /// This runs for every selection change, including the one caused by its own clearing to
        /// null.
        /// </summary>
        private void UnselectListItem(object sender, SelectedItemChangedEventArgs selectedItemChangedEventArgs)
        {
            _listView.SelectedItem = null;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            // Removing the handler before dropping the reference stops the list view from calling
            // into a detached behavior.
            _listView.ItemSelected -= UnselectListItem;
            _listView = null;
        }
    }
}
