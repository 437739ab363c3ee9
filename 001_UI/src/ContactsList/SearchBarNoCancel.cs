using Xamarin.Forms;

namespace UI.ContactsList
{
    /// <summary>
    /// SearchBar without the cancel button
    /// </summary>
    public sealed class SearchBarNoCancel : SearchBar { }
}
