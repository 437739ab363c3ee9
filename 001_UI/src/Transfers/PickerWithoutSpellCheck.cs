/*
 * A Picker subclass with only a parameterless constructor and no members of its own.
 */
using Xamarin.Forms;

namespace UI.Transfers
{
    public sealed class PickerWithoutSpellCheck : Picker
    {
        public PickerWithoutSpellCheck() { }
    }
}
