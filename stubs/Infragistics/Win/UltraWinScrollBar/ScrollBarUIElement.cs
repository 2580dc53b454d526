// Stand-in for Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement: the element of a scroll bar inside a control.
namespace Infragistics.Win.UltraWinScrollBar
{
	public class ScrollBarUIElement : UIElement
	{
		internal ScrollBarUIElement(UIElement parent) : base(parent, null)
		{
		}
	}
}
