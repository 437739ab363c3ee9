/*
 * Validates an Entry's text as a positive dollar amount in whole cents, with an optional upper
 * limit, and exposes the result through the bindable IsValid. It copies the entry's binding
 * context onto itself so that IsValid and MaxAmount can bind to the view model, and it validates
 * again on every text change.
 */
using System;
using Xamarin.Forms;

namespace UI.Common.Behaviors
{
    public sealed class DollarAmountValidatorBehavior : Behavior<Entry>
    {
        private Entry _entry;

        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(DollarAmountValidatorBehavior), false, BindingMode.OneWay);
        public bool IsValid 
        {
            get { return (bool)GetValue(IsValidProperty); }
            set
            {
                if (Equals(IsValid, value))
                    return;

                SetValue(IsValidProperty, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// Null, the default, means there is no upper limit.
        /// </summary>
        public static readonly BindableProperty MaxAmountProperty = BindableProperty.Create(nameof(MaxAmount), typeof(decimal?), typeof(DollarAmountValidatorBehavior), null, BindingMode.OneWay);
        public decimal? MaxAmount
        {
            get { return (decimal?)GetValue(MaxAmountProperty); }
            set
            {
                if (MaxAmount == value)
                    return;

                SetValue(MaxAmountProperty, value);
                OnPropertyChanged(nameof(MaxAmount));
            }
        }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            _entry = entry;
            _entry.BindingContextChanged += SetBindingContext;
            _entry.TextChanged += HandleTextChanged;
        }

        private void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            decimal parsedAmount;
            // decimal.TryParse uses the current culture. Text that fails to parse, including empty
            // text, sets IsValid to false, and so does any value of 1E+15 or more.
            if (decimal.TryParse(e.NewTextValue, out parsedAmount) && parsedAmount < 1E+15m)
            {
                // The remainder by one cent is zero only for whole cents: 12.34 gives 0 and
                // passes, while 12.345 gives 0.005 and fails.
                var decimalPart = parsedAmount % .01m;

                // A null MaxAmount skips the limit. The limit itself is allowed: 50 passes when
                // MaxAmount is 50.
                var amountIsValid = !MaxAmount.HasValue || parsedAmount <= MaxAmount;
                // Zero and negative amounts fail, so "0.00" is invalid even though it has whole
                // cents.
                IsValid = parsedAmount > 0 && decimalPart == 0 && amountIsValid;
            }
            else
            {
                IsValid = false;
            }
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            base.OnDetachingFrom(entry);
            // Both handlers are removed before the entry reference is dropped, so the entry stops
            // calling into a detached behavior.
            _entry.TextChanged -= HandleTextChanged;
            _entry.BindingContextChanged -= SetBindingContext;
            _entry = null;
            BindingContext = null;
        }

        private void SetBindingContext(object sender, EventArgs e)
        {
            BindingContext = _entry.BindingContext;
        }
    }
}
