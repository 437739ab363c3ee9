// Stand-in for Corcav.Behaviors' EventToCommand (package not served): runs Command when the named event of
// the element it is attached to fires, binding against the element's binding context.
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Corcav.Behaviors
{
    public sealed class EventToCommand : BindableObject
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommand));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommand));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommand));

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>When true the command gets the event's arguments instead of CommandParameter.</summary>
        public bool PassEventArgument { get; set; }

        internal void AttachTo(BindableObject element)
        {
            var eventInfo = element.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{element.GetType().Name} has no event {EventName}");
            var handler = GetType().GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));

            SetInheritedBindingContext(this, element.BindingContext);
            element.BindingContextChanged += (sender, args) => SetInheritedBindingContext(this, element.BindingContext);
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            var parameter = PassEventArgument ? eventArgs : CommandParameter;
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
