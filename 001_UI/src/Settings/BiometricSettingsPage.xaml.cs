/*
 * Code-behind for the biometric settings page; it compiles its XAML and loads the markup on
 * construction.
 */
using UI.Common.CustomElements;
using Xamarin.Forms.Xaml;

namespace UI.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BiometricSettingsPage : BaseContentPage
	{
		public BiometricSettingsPage ()
		{
			InitializeComponent ();
		}
	}
}
