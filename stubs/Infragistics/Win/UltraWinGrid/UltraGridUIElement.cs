// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridUIElement: the grid's display; its hit test finds scroll bars, rows and cells.
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridUIElement : UIElement
	{
		private UltraGrid m_grid;

		internal UltraGridUIElement(UltraGrid grid) : base(null, grid)
		{
			m_grid = grid;
		}

		/// <summary>A ScrollBarUIElement over a scroll bar; over a row an element whose context is the row, inside it one for the cell; else the grid's.</summary>
		public override UIElement ElementFromPoint(Point point)
		{
			return m_grid.ElementFromPoint(this, point);
		}
	}
}
