// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataBand: the columns of an UltraDataSource.
using System.Data;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataBand : KeyedSubObjectBase
	{
		private UltraDataColumnsCollection m_columns;

		internal UltraDataBand(DataTable table) : base(null)
		{
			m_columns = new UltraDataColumnsCollection(table);
		}

		public UltraDataColumnsCollection Columns
		{
			get { return m_columns; }
		}
	}
}
