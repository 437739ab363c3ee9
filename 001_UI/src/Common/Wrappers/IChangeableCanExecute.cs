/*
 * A single-method contract for any object that offers ChangeCanExecute, apart from ICommand.
 */
namespace UI.Common.Wrappers
{
    public interface IChangeableCanExecute
    {
        void ChangeCanExecute();
    }
}
