// Stand-in for Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle: where a scroll bar's arrow buttons go (kept, not drawn).
namespace Infragistics.Win.UltraWinScrollBar
{
	public enum ScrollBarArrowStyle { Default, BothAtLeftTop, BothAtRightBottom, OneAtEachEnd, NoScrollButtons }
}
