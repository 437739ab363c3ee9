using Xamarin.Forms;

namespace UI.Common.CustomElements
{
	/// <summary>
	/// Entry subclass with no added behaviour; a distinct type for platform renderers.
	/// </summary>
	public sealed class DoneEntry : Entry
	{
	}
}
