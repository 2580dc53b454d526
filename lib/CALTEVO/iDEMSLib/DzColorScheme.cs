/*
 * Provides ordered color lists for 3 to 8 intervals, in two independent banks: one for ordinary
 * use and one for magnitude-only use. The constructor fills both banks with identical defaults.
 * GetColors and SetColors map an interval count and the magnitude flag to the same slot, so a list
 * set by SetColors is returned by later GetColors calls with that count and flag.
 */
using System;
using System.Drawing;

namespace CALTEVO.iDEMSLib
{
	[Serializable]
	public class DzColorScheme
	{
		public DzColorScheme()
		{
			// the aColorArray is an ordered grouping of Colors which is the basic color scheme that the Colors returned will be formed around.
			m_nTotalColors = (m_nMaxColors - m_nMinColors + 1) * 2;
			m_aColorArray = new Color[m_nTotalColors][];

			// Slot index is interval count minus 3, and each entry's length equals its count:
			// slots 0 to 5 hold 3 to 8 colors.
			m_aColorArray[0]  = new Color[] {Color.Red, Color.Yellow, Color.Green};
			m_aColorArray[1]  = new Color[] {Color.Red, Color.Orange, Color.Yellow, Color.Green};
			m_aColorArray[2]  = new Color[] {Color.Magenta, Color.Red, Color.Orange, Color.Yellow, Color.Green};
			m_aColorArray[3]  = new Color[] {Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow};
			m_aColorArray[4]  = new Color[] {Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow, Color.Orange};
			m_aColorArray[5]  = new Color[] {Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow, Color.Orange, Color.Brown};


			// Slots 6 to 11 are the magnitude-only bank, offset by half the total.
			m_aColorArray[6]  = new Color[] {Color.Red, Color.Yellow, Color.Green};
			m_aColorArray[7]  = new Color[] {Color.Red, Color.Orange, Color.Yellow, Color.Green};
			m_aColorArray[8]  = new Color[] {Color.Magenta, Color.Red, Color.Orange, Color.Yellow, Color.Green};
			m_aColorArray[9]  = new Color[] {Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow};
			m_aColorArray[10] = new Color[] {Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow, Color.Orange};
			m_aColorArray[11] = new Color[] {Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow, Color.Orange, Color.Brown};
		}

		/// <summary>
		///  The following get/set methods enable specification of the list of colors for a given interval and/or magnitude colors.
		/// </summary>
		public Color[] GetColors(int nIntervals, bool bMagnitudeOnly)
		{
			// Example: GetColors(5, true) gives 5 - 3 + 6 = 8, the Magenta-to-Green list. Counts
			// outside 3 to 8 index past the array and throw.
			int nIndex = (nIntervals - m_nMinColors);
			if (bMagnitudeOnly)
			{
				nIndex += (m_nTotalColors / 2);
			}
			return m_aColorArray[nIndex];
		}

		public void SetColors(Color[] aColors, bool bMagnitudeOnly)
		{
			// The slot is chosen by the array's length, so a 4-color array replaces the 4-interval
			// entry. The array reference itself is stored, not a copy.
			int nIndex = (aColors.Length - m_nMinColors);
			if (bMagnitudeOnly)
			{
				nIndex += (m_nTotalColors / 2);
			}
			m_aColorArray[nIndex] = aColors;

		}


		private Color[][] m_aColorArray;
		private int m_nTotalColors;
		private int m_nMaxColors = 8;
		private int m_nMinColors = 3;


	}
}
