/*
 * Code-behind for an AbsoluteLayout cell whose views are defined in XAML.
 */
using Xamarin.Forms;
using Library.Games;
using UI.Common.ValueConverters;

namespace UI.Schedule
{	
	public sealed partial class GameCell : AbsoluteLayout
	{	
		public GameCell ()
		{
			// Builds the XAML-declared child views; named elements stay null until it runs.
			InitializeComponent ();
		}
	}
}
