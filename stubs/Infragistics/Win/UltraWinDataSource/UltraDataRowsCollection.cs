// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataRowsCollection: the rows of an UltraDataSource, rows of its DataTable.
using System.Collections;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataRowsCollection : IEnumerable
	{
		private DataTable m_table;

		internal UltraDataRowsCollection(DataTable table)
		{
			m_table = table;
		}

		public int Count
		{
			get { return m_table.Rows.Count; }
		}

		public UltraDataRow this[int index]
		{
			get { return new UltraDataRow(m_table.Rows[index]); }
		}

		public UltraDataRow Add()
		{
			DataRow row = m_table.NewRow();
			m_table.Rows.Add(row);
			return new UltraDataRow(row);
		}

		public void RemoveAt(int index)
		{
			m_table.Rows.RemoveAt(index);
		}

		public void Clear()
		{
			m_table.Rows.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			foreach (DataRow row in m_table.Rows)
			{
				yield return new UltraDataRow(row);
			}
		}
	}
}
