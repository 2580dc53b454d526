// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataRow: the cell values of one row, by column index or key (empty cells read as null).
using System;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataRow
	{
		private DataRow m_row;

		internal UltraDataRow(DataRow row)
		{
			m_row = row;
		}

		public object this[int column]
		{
			get { return FromCell(m_row[column]); }
			set { m_row[column] = value ?? DBNull.Value; }
		}

		public object this[string column]
		{
			get { return FromCell(m_row[column]); }
			set { m_row[column] = value ?? DBNull.Value; }
		}

		private static object FromCell(object value)
		{
			return value is DBNull ? null : value;
		}
	}
}
