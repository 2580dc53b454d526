// Stand-in for Infragistics.Win.UltraWinScrollBar.ScrollBarLook: appearances of a scroll bar's parts (kept, not drawn).
namespace Infragistics.Win.UltraWinScrollBar
{
	public class ScrollBarLook
	{
		public Infragistics.Win.Appearance Appearance { get; set; }
		public Infragistics.Win.Appearance ThumbAppearance { get; set; }
		public Infragistics.Win.Appearance TrackAppearance { get; set; }
		public ScrollBarArrowStyle ScrollBarArrowStyle { get; set; }
	}
}
