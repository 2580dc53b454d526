using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinScrollBar;

namespace QuaneRex
{
	/// <summary>
	/// Hit tests on an UltraGrid at a point in the grid's coordinates (as a mouse event gives it).
	/// </summary>
	public static class Ultra
	{
		public static bool CursorIsOverGridScrollbar(UltraGrid grid, int x, int y)
		{
			UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(new Point(x, y));
			return element != null && element.GetAncestor(typeof(ScrollBarUIElement)) != null;
		}

		/// <summary>
		/// The row under the point (on a cell or its row selector), or null.
		/// </summary>
		public static UltraGridRow GetGridRowFromPosition(UltraGrid grid, int x, int y)
		{
			UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(new Point(x, y));
			return element == null ? null : (UltraGridRow)element.GetContext(typeof(UltraGridRow));
		}

		/// <summary>
		/// The cell under the point, or null.
		/// </summary>
		public static UltraGridCell GetGridCellFromPosition(UltraGrid grid, int x, int y)
		{
			UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(new Point(x, y));
			return element == null ? null : (UltraGridCell)element.GetContext(typeof(UltraGridCell));
		}
	}
}
