using System;
using System.Windows.Input;
using UI.Common.Wrappers;

namespace UI.ContactsList
{
    /// <summary>
    /// Command to handle toggling whether or not text query is happening
    /// </summary>
    public sealed class ToggleSearchBarCommand : IToggleSearchBarCommand, IChangeableCanExecute
    {
        /// <see cref="ICommand.CanExecute"/>
        public bool CanExecute(object parameter)
        {
            var pageModel = (IContactsListPageModel)parameter;
            // With no page model passed, or while a search cannot run, the search bar cannot be
            // toggled.
            return pageModel != null && pageModel.SearchContactsCommand.CanExecute(pageModel);
        }

        /// <see cref="ICommand.Execute"/>
        public void Execute(object parameter)
        {
            var pageModel = (IContactsListPageModel)parameter;
            pageModel.IsTextQueryMode = !pageModel.IsTextQueryMode;
            // Only leaving text query mode triggers work: the query is cleared and the unfiltered
            // text results reload from page 1. Entering the mode only shows the bar.
            if (!pageModel.IsTextQueryMode)
            {
                pageModel.Contacts = null;
                pageModel.PageNumber = ContactsListPageModel.FirstPage;
                pageModel.QueryText = null;
                pageModel.SearchContactsCommand.Execute(pageModel);
            }
        }


        /// <summary>
        /// Fires when the value of CanExecute changes
        /// </summary>
        public event EventHandler CanExecuteChanged;


        /// <see cref="IChangeableCanExecute.ChangeCanExecute"/>
        public void ChangeCanExecute()
        {
            // The event is raised on the calling thread; listeners bound to the UI expect that to
            // be the main thread.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
