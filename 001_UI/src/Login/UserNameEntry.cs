/*
 * A distinct Entry type that adds no members or behaviour.
 */
using Xamarin.Forms;

namespace UI.Login
{
    public sealed class UserNameEntry : Entry
    {
    }
}
