// Stand-in for Infragistics.Win.UltraWinGrid.RowsCollection: grid rows in display order, taken when asked for (safe to change the data while walking it).
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public class RowsCollection : IEnumerable
	{
		private List<UltraGridRow> m_rows;

		internal RowsCollection(List<UltraGridRow> rows)
		{
			m_rows = rows;
		}

		public int Count
		{
			get { return m_rows.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_rows.GetEnumerator();
		}
	}
}
