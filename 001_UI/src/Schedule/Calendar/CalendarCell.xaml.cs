/*
 * Builds a calendar cell whose child views come from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Schedule.Calendar
{
	public sealed partial class CalendarCell : AbsoluteLayout
	{
		/// <summary>
		/// Children exist only after InitializeComponent runs.
		/// </summary>
		public CalendarCell() => InitializeComponent();
	}
}
