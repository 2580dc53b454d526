// Stand-in for Infragistics.Win.UltraWinGrid.CellsCollection: the cells of a row by column key, made on first use.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public class CellsCollection
	{
		private UltraGridRow m_row;
		private UltraGridBand m_band;
		private Dictionary<string, UltraGridCell> m_cells = new Dictionary<string, UltraGridCell>();

		internal CellsCollection(UltraGridRow row, UltraGridBand band)
		{
			m_row = row;
			m_band = band;
		}

		/// <summary>The cell of the column with the key; throws KeyNotFoundException if the band has no such column.</summary>
		public UltraGridCell this[string key]
		{
			get
			{
				UltraGridCell cell;
				if (!m_cells.TryGetValue(key, out cell))
				{
					cell = new UltraGridCell(m_row, m_band.Columns[key]);
					m_cells[key] = cell;
				}
				return cell;
			}
		}

		/// <summary>The cell of the column if it was made already, else null.</summary>
		internal UltraGridCell Existing(string key)
		{
			UltraGridCell cell;
			m_cells.TryGetValue(key, out cell);
			return cell;
		}
	}
}
