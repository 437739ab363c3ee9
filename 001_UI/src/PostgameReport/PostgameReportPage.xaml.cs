/*
 * Code-behind for a XAML page derived from BaseContentPage; its constructor loads the compiled
 * markup.
 */
using UI.Common.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.PostgameReport
{
	/// <summary>
	/// Postgame report page.
	/// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PostgameReportPage : BaseContentPage
	{
        public PostgameReportPage()
		{
			// Builds the XAML-declared elements; named element fields stay null until this runs.
			InitializeComponent();
        }
	}
}
