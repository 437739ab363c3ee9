/*
 * Code-behind for a XAML page built on BaseContentPage.
 */
using Library.Accounts.TransactionHistory;
using UI.Common.CustomElements;
using Xamarin.Forms;

namespace UI.TransactionHistory
{
	public partial class TransactionHistoryPage : BaseContentPage
	{
		public TransactionHistoryPage ()
		{
			// Loads the XAML-defined layout; named controls are unset until this runs.
			InitializeComponent ();
		}
	}
}
