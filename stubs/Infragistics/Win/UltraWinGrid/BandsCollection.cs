// Stand-in for Infragistics.Win.UltraWinGrid.BandsCollection: the grid's band (one: the grid shows flat tables); Add replaces it with a designed band.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public class BandsCollection
	{
		private List<UltraGridBand> m_bands = new List<UltraGridBand>();
		private UltraGrid m_grid;

		internal BandsCollection(UltraGrid grid)
		{
			m_grid = grid;
		}

		public UltraGridBand this[int index]
		{
			get
			{
				if (index == 0 && m_bands.Count == 0)
				{
					Add(new UltraGridBand("Band 0", -1));
				}
				return m_bands[index];
			}
		}

		public void Add(UltraGridBand band)
		{
			band.m_grid = m_grid;
			if (m_bands.Count == 0)
			{
				m_bands.Add(band);
			}
			else
			{
				m_bands[0] = band;
			}
			m_grid.ApplyLayout();
		}
	}
}
