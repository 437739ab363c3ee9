/*
 * Holds a transfer's destination account, the amount, and whether the destination is the debit
 * card. Each setter raises PropertyChanged only when it stores a different value. Amount stays as
 * the entered text, while TransferRequestDto carries a decimal, so the text has to be parsed
 * before it is sent.
 */
using System;
using System.ComponentModel;

namespace Library.Accounts.Transfers
{
    public sealed class TransferRequest : INotifyPropertyChanged
    {
        private string _accountNumber;

        private string _amount;

        private bool _isDestinationDebitCard;

        public string AccountNumber
        {
            get
            {
                return _accountNumber;
            }
            set
            {
                // The comparison is ordinal and null-safe, so setting the same text again, or null
                // over null, returns early and raises no event.
                if (string.Equals(_accountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _accountNumber = value;
                // This string must match the property name exactly. If the property is renamed and
                // this string is not, listeners keep watching the old name.
                OnPropertyChanged("AccountNumber");
            }
        }

        public string Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                if (string.Equals(_amount, value, StringComparison.Ordinal))
                {
                    return;
                }

                _amount = value;
                OnPropertyChanged("Amount");
            }
        }

        public bool IsDestinationDebitCard 
        { 
            get
            {
                return _isDestinationDebitCard;
            }
                
			set
            {
                if (Equals(_isDestinationDebitCard, value))
                {
                    return;
                }

                _isDestinationDebitCard = value;
                OnPropertyChanged("IsDestinationDebitCard");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means that a subscriber removed on another thread between
            // the check and the call cannot cause a call on null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
