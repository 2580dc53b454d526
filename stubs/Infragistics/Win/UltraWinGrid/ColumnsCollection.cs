// Stand-in for Infragistics.Win.UltraWinGrid.ColumnsCollection: the columns of a band, by key.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public class ColumnsCollection : KeyedSubObjectsCollectionBase<UltraGridColumn>
	{
		public void AddRange(object[] columns)
		{
			foreach (UltraGridColumn column in columns)
			{
				m_items.Add(column);
			}
		}

		internal UltraGridColumn GetOrAdd(string key)
		{
			UltraGridColumn column = Find(key);
			if (column == null)
			{
				column = new UltraGridColumn(key);
				m_items.Add(column);
			}
			return column;
		}
	}
}
