using UI.Common.AsyncCommand;

namespace UI.ContactsList
{
    /// <summary>
    /// Interface for the command to get the groups a user is a part of
    /// </summary>
    public interface IGetGroupsCommand : IAsyncCommand<bool> { }
}
