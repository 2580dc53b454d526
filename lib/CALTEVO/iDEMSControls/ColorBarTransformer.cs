using System;

namespace CALTEVO.iDEMSControls
{
    /// <summary>
    /// Maps color bar pixel rows, counted from the top, to Z values and hues along straight lines,
    /// with row 0 giving maxZ and row height giving minZ.
    /// </summary>
    public class ColorBarTransformer
    {
        private double m_b;
        private double m_m;
        private double m_hueDegreesPerPixel;
        private int m_height;
        public ColorBarTransformer(int height, double minZ, double maxZ)
        {
            m_height = height;
            // The slope is negative: height 100, minZ 0 and maxZ 500 give -5 per row, so row 20
            // maps to 400.
            m_m = (minZ - maxZ) / height;
            m_b = maxZ;
            m_hueDegreesPerPixel = 360D / height;
        }
        public ColorBarTransformer(int height, double minZ, double maxZ, double hueDegreesPerPixel)
            : this(height, minZ, maxZ)
        {
            m_hueDegreesPerPixel = hueDegreesPerPixel;
        }
        public double ZfromPixelRow(int nPixelRow)
        {
            return m_m * nPixelRow + m_b;
        }
        public int PixelRowFromZ(double z)
        {
            // Inverts ZfromPixelRow, rounding to the nearest row.
            return (int)Math.Round((z - m_b) / m_m);
        }
        /// <summary>
        /// Compute hue for the pixel row
        /// </summary>
        /// <param name="nPixelRow">the row for the desired pixelrow (0 based, top to bottom)</param>
        /// <returns>the hue in degrees [0 to 360]</returns>
        public double HueFromPixelRow(int nPixelRow)
        {
            // Hue grows toward the top of the bar, reaching height times degrees per pixel at row
            // 0.
            double hue = m_hueDegreesPerPixel * (m_height - nPixelRow);
            if (hue >= 360)
            {
                // Wraps hues of 360 or more into [0, 360), so row 0 at default spacing yields 0.
                hue -= Math.Floor((hue / 360.0)) * 360;
            }
            return hue;
        }
        public double HueFromPixelRow(int nPixelRow, int nNumDiscreteColors)
        {
            if (nNumDiscreteColors < 1)
            {
                // Counts below one become one band.
                nNumDiscreteColors = 1;
            }
            double hueStep = 359.5D / nNumDiscreteColors;
            double hue = HueFromPixelRow(nPixelRow);
            // With 4 colors the step is 89.875, so hue 200 falls in band 2 and returns 179.75.
            double multiplier = Math.Floor(hue / hueStep);
            return multiplier * hueStep;
        }
    }
}
