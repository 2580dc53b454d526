// Stand-in for Infragistics.Win.UltraWinGrid.ColumnHeader: the display position of a grid column.
namespace Infragistics.Win.UltraWinGrid
{
	public class ColumnHeader
	{
		private UltraGridColumn m_column;
		private int m_visiblePosition = -1;

		internal ColumnHeader(UltraGridColumn column)
		{
			m_column = column;
		}

		public int VisiblePosition
		{
			get { return m_visiblePosition; }
			set
			{
				m_visiblePosition = value;
				m_column.Apply();
			}
		}
	}
}
