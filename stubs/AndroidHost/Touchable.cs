// Part of the host stand-in for the device's touch screen: one element of the shown page a person
// could touch, with its number on the screen, the name a command can pick it by, and what each
// command verb (tap, type, toggle, pick) does to it.
using System;
using System.Collections.Generic;

namespace AndroidHost
{
    public sealed class Touchable
    {
        private readonly Dictionary<string, Action<string>> _actions;

        public Touchable(int number, string name, bool isMenuEntry, Dictionary<string, Action<string>> actions)
        {
            Number = number;
            Name = name ?? "";
            IsMenuEntry = isMenuEntry;
            _actions = actions;
        }

        public int Number { get; }

        public string Name { get; }

        public bool IsMenuEntry { get; }

        public bool Can(string verb)
        {
            return _actions.ContainsKey(verb);
        }

        /// <summary>Does the verb to the element; runs on the main thread.</summary>
        public void Do(string verb, string argument)
        {
            _actions[verb](argument);
        }
    }
}
