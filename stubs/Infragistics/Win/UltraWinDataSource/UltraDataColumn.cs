// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataColumn: a keyed, typed column (string unless DataType says otherwise).
using System;
using System.Data;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataColumn : KeyedSubObjectBase
	{
		private Type m_dataType = typeof(string);
		private object m_defaultValue;
		private DataColumn m_column;

		public UltraDataColumn(string key) : base(key)
		{
		}

		public Type DataType
		{
			get { return m_dataType; }
			set
			{
				m_dataType = value;
				if (m_column != null)
				{
					m_column.DataType = value;
				}
			}
		}

		public object DefaultValue
		{
			get { return m_defaultValue; }
			set
			{
				m_defaultValue = value;
				if (m_column != null)
				{
					m_column.DefaultValue = value ?? DBNull.Value;
				}
			}
		}

		internal void Attach(DataColumn column)
		{
			m_column = column;
			if (m_defaultValue != null)
			{
				column.DefaultValue = m_defaultValue;
			}
		}
	}
}
