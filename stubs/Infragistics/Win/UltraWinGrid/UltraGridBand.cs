// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand: the columns, override and sort of the grid's one band.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridBand : KeyedSubObjectBase
	{
		private ColumnsCollection m_columns = new ColumnsCollection();
		private UltraGridOverride m_override = new UltraGridOverride();
		private SortedColumnsCollection m_sortedColumns;

		/// <summary>The grid showing this band, once it is one of its layout's bands.</summary>
		internal UltraGrid m_grid;

		public UltraGridBand(string key, int parentIndex) : base(key)
		{
			m_sortedColumns = new SortedColumnsCollection(this);
		}

		public ColumnsCollection Columns
		{
			get { return m_columns; }
		}

		public UltraGridOverride Override
		{
			get { return m_override; }
		}

		public SortedColumnsCollection SortedColumns
		{
			get { return m_sortedColumns; }
		}

		public string SummaryFooterCaption { get; set; }

		internal void ApplySort()
		{
			if (m_grid != null)
			{
				m_grid.ApplySort(m_sortedColumns.SortExpression);
			}
		}
	}
}
