// Stand-in for Corcav.Behaviors' BehaviorCollection (package not served): the behaviors of one element,
// each attached to it whether added before or after the collection is set on the element.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Corcav.Behaviors
{
    public sealed class BehaviorCollection : Collection<EventToCommand>
    {
        private BindableObject _element;

        internal void AttachTo(BindableObject element)
        {
            _element = element;
            foreach (var behavior in this)
            {
                behavior.AttachTo(element);
            }
        }

        protected override void InsertItem(int index, EventToCommand item)
        {
            base.InsertItem(index, item);
            if (_element != null)
            {
                item.AttachTo(_element);
            }
        }
    }
}
