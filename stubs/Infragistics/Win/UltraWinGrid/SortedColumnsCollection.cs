// Stand-in for Infragistics.Win.UltraWinGrid.SortedColumnsCollection: the columns a band is sorted by, applied to the bound DataView.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public class SortedColumnsCollection
	{
		private UltraGridBand m_band;
		private List<string> m_sort = new List<string>();

		internal SortedColumnsCollection(UltraGridBand band)
		{
			m_band = band;
		}

		public void Add(string key, bool descending)
		{
			m_sort.RemoveAll(s => s.StartsWith("[" + key + "] "));
			m_sort.Add("[" + key + "] " + (descending ? "DESC" : "ASC"));
			m_band.ApplySort();
		}

		/// <summary>The sort as a DataView.Sort expression.</summary>
		internal string SortExpression
		{
			get { return string.Join(", ", m_sort.ToArray()); }
		}
	}
}
