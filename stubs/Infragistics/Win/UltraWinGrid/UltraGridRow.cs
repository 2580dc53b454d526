// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridRow: a grid row standing for one bound DataRow.
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridRow
	{
		private UltraGrid m_grid;
		private DataRow m_row;
		private CellsCollection m_cells;
		private Infragistics.Win.Appearance m_rowSelectorAppearance;

		/// <summary>The row's position in the grid when it was last looked up.</summary>
		internal int m_index;

		internal UltraGridRow(UltraGrid grid, DataRow row, UltraGridBand band)
		{
			m_grid = grid;
			m_row = row;
			m_cells = new CellsCollection(this, band);
		}

		public int Index
		{
			get { return m_index; }
		}

		public CellsCollection Cells
		{
			get { return m_cells; }
		}

		public bool Selected
		{
			get
			{
				DataGridViewRow row = m_grid.GridRowOf(this);
				return row != null && row.Selected;
			}
			set
			{
				DataGridViewRow row = m_grid.GridRowOf(this);
				if (row != null)
				{
					row.Selected = value;
				}
			}
		}

		/// <summary>Child bands: none, the grid shows flat tables.</summary>
		public UltraGridChildBand[] ChildBands
		{
			get { return null; }
		}

		/// <summary>Its BackColor paints the row's selector.</summary>
		public Infragistics.Win.Appearance RowSelectorAppearance
		{
			get
			{
				Invalidate();
				return m_rowSelectorAppearance ?? (m_rowSelectorAppearance = new Infragistics.Win.Appearance());
			}
			set
			{
				m_rowSelectorAppearance = value;
				Invalidate();
			}
		}

		internal DataRow DataRow
		{
			get { return m_row; }
		}

		internal Infragistics.Win.Appearance SelectorAppearance
		{
			get { return m_rowSelectorAppearance; }
		}

		internal void Invalidate()
		{
			DataGridViewRow row = m_grid.GridRowOf(this);
			if (row != null && row.DataGridView != null)
			{
				row.DataGridView.InvalidateRow(row.Index);
			}
		}
	}
}
