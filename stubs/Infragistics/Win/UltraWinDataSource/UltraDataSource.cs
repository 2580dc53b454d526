// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataSource: a one-band data source kept in a DataTable, bindable by grids (IListSource).
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataSource : Component, IListSource, ISupportInitialize
	{
		private DataTable m_table = new DataTable();
		private UltraDataBand m_band;
		private UltraDataRowsCollection m_rows;

		public UltraDataSource()
		{
			m_band = new UltraDataBand(m_table);
			m_rows = new UltraDataRowsCollection(m_table);
		}

		public UltraDataSource(IContainer container) : this()
		{
			container.Add(this);
		}

		public UltraDataBand Band
		{
			get { return m_band; }
		}

		public UltraDataRowsCollection Rows
		{
			get { return m_rows; }
		}

		bool IListSource.ContainsListCollection
		{
			get { return false; }
		}

		IList IListSource.GetList()
		{
			return m_table.DefaultView;
		}

		/// <summary>Bound grids see each change at once through the DataView, so there is nothing to hold back.</summary>
		public void SuspendBindingNotifications()
		{
		}

		public void ResumeBindingNotifications()
		{
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
