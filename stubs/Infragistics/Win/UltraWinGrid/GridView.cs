// Part of the Infragistics stand-in: the DataGridView inside an UltraGrid; hands its mouse presses to the grid, tells where its scroll bars are, and lets BeforeSelectChange stop the selection.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	internal class GridView : DataGridView
	{
		private UltraGrid m_owner;

		internal GridView(UltraGrid owner)
		{
			m_owner = owner;
		}

		internal bool IsOverScrollBar(Point point)
		{
			return (HorizontalScrollBar.Visible && HorizontalScrollBar.Bounds.Contains(point)) || (VerticalScrollBar.Visible && VerticalScrollBar.Bounds.Contains(point));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_owner.RaiseMouseEvent(e, true);
			BeforeSelectChangeEventArgs args = new BeforeSelectChangeEventArgs();
			if (e.Button == MouseButtons.Left)
			{
				m_owner.RaiseBeforeSelectChange(args);
			}
			if (!args.Cancel)
			{
				base.OnMouseDown(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_owner.RaiseMouseEvent(e, false);
		}
	}
}
