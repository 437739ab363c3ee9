/*
 * Marks a plain ICommand as its own type; it declares nothing further.
 */
using System.Windows.Input;

namespace UI.ContactDetails
{
    public interface IEmailContactCommand : ICommand
    { }
}
