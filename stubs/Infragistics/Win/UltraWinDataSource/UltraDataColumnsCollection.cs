// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataColumnsCollection: adds each UltraDataColumn as a column of the source's DataTable.
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataColumnsCollection : IEnumerable
	{
		private List<UltraDataColumn> m_columns = new List<UltraDataColumn>();
		private DataTable m_table;

		internal UltraDataColumnsCollection(DataTable table)
		{
			m_table = table;
		}

		public UltraDataColumn Add(UltraDataColumn column)
		{
			column.Attach(m_table.Columns.Add(column.Key, column.DataType));
			m_columns.Add(column);
			return column;
		}

		public void AddRange(object[] columns)
		{
			foreach (UltraDataColumn column in columns)
			{
				Add(column);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_columns.GetEnumerator();
		}
	}
}
