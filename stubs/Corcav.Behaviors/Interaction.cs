// Stand-in for Corcav.Behaviors' Interaction (package not served): the attached Behaviors property that
// joins a BehaviorCollection to the element it is set on.
using Xamarin.Forms;

namespace Corcav.Behaviors
{
    public static class Interaction
    {
        public static readonly BindableProperty BehaviorsProperty = BindableProperty.CreateAttached(
            "Behaviors", typeof(BehaviorCollection), typeof(Interaction), null,
            propertyChanged: (element, oldValue, newValue) => ((BehaviorCollection)newValue)?.AttachTo(element));

        public static BehaviorCollection GetBehaviors(BindableObject element)
        {
            return (BehaviorCollection)element.GetValue(BehaviorsProperty);
        }

        public static void SetBehaviors(BindableObject element, BehaviorCollection value)
        {
            element.SetValue(BehaviorsProperty, value);
        }
    }
}
