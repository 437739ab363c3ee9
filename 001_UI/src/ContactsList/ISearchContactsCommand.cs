using UI.Common.AsyncCommand;
using System.Windows.Input;

namespace UI.ContactsList
{
    /// <summary>
    /// Interface for the command to search for contacts
    /// </summary>
    public interface ISearchContactsCommand : IAsyncCommand<bool>, ICommand { }
}
