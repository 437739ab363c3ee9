/*
 * A login page model with change notification: the login model, the login command and a settable
 * KickedHelperText string.
 */
using System.ComponentModel;
using Library.Authentication;
using UI.Common.Wrappers;

namespace UI.Login
{
    public interface ILoginPageModel : INotifyPropertyChanged, INavigablePageModel
    {
        LoginModel LoginModel { get; }
        string KickedHelperText { get; set; }
        ILoginCommand LoginCommand { get; }
    }
}
