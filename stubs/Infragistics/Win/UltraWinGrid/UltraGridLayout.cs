// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout: the grid's layout settings and bands (applied by the grid to its DataGridView).
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridLayout
	{
		private UltraGridOverride m_override = new UltraGridOverride();
		private BandsCollection m_bands;
		private UltraGridUIElement m_element;

		internal UltraGridLayout(UltraGrid grid)
		{
			m_bands = new BandsCollection(grid);
			m_element = new UltraGridUIElement(grid);
		}

		public AutoFitStyle AutoFitStyle { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public int MaxColScrollRegions { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public Infragistics.Win.Appearance Appearance { get; set; }
		public Image FilterDropDownButtonImageActive { get; set; }
		public int InterBandSpacing { get; set; }
		public Color RowConnectorColor { get; set; }
		public RowConnectorStyle RowConnectorStyle { get; set; }

		public UltraGridOverride Override
		{
			get { return m_override; }
		}

		public BandsCollection Bands
		{
			get { return m_bands; }
		}

		/// <summary>The grid's display, for hit tests.</summary>
		public UltraGridUIElement UIElement
		{
			get { return m_element; }
		}

		/// <summary>Where the designer puts its band: the same collection.</summary>
		public BandsCollection BandsSerializer
		{
			get { return m_bands; }
		}
	}
}
