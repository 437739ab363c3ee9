using System.Windows.Input;

namespace UI.ContactsList
{
    /// <summary>
    /// Interface for the command to filter contact searching by group
    /// </summary>
    public interface IFilterContactsCommand : ICommand { }
}
