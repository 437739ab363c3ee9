/*
 * Bindable username and password for a login form; each setter raises PropertyChanged only when
 * the new value differs under ordinal comparison.
 */
using System;
using System.ComponentModel;

namespace Library.Authentication
{
    public sealed class LoginModel : INotifyPropertyChanged
    {
        public string Password
        {
            get { return _password; }
            set
            {
                if (String.Equals(_password, value, StringComparison.Ordinal))
                    return;
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public string Username
        {
            get { return _username; }
            set
            {
                if (String.Equals(_username, value, StringComparison.Ordinal))
                    return;
                _username = value;
                OnPropertyChanged("Username");
            }
        }

        /// <summary>
        /// The attribute targets the generated delegate field, so subscribers are left out when the
        /// object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first keeps an unsubscribe on another thread, between
            // the check and the call, from causing a null invoke.
            PropertyChangedEventHandler tmp = PropertyChanged;
            if (tmp != null)
            {
                tmp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Fields

        private string _password;
        private string _username;

        #endregion
    }
}
