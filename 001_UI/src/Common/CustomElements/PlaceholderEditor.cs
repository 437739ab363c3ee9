/*
 * An Editor with a bindable Placeholder string that defaults to empty and can be set from code or
 * XAML bindings.
 */
using Xamarin.Forms;

namespace UI.Common.CustomElements
{
    public sealed class PlaceholderEditor : Editor
    {
        public static readonly BindableProperty PlaceholderProperty = 
            BindableProperty.Create(
                propertyName: "Placeholder", 
                returnType: typeof(string), 
                declaringType: typeof(string), 
                defaultValue: string.Empty);

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set
            {
                // Assigning the same string again returns here, so no SetValue call and no
                // PropertyChanged notification happen.
                if (Placeholder == value) return;

                SetValue(PlaceholderProperty, value);
                OnPropertyChanged(propertyName: "Placeholder");
            }
        }
    }
}
