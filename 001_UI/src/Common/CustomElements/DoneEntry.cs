using Xamarin.Forms;

namespace UI.Common.CustomElements
{
	/// <summary>
	/// Marker subclass of Entry, likely handled by a platform renderer.
	/// </summary>
	public sealed class DoneEntry : Entry
	{
	}
}
