using System;

namespace QuaneRex
{
	/// <summary>
	/// Histogram of values in equal bins over [min, max], with the values that cut off a percentage of the samples
	/// at either end.
	/// </summary>
	public class Histogram
	{
		private int[] m_anCounts;
		private double m_dMin;
		private double m_dMax;
		private double m_dBinWidth;
		private long m_nTotal;

		public Histogram(int nBins, double min, double max)
		{
			if (nBins < 1)
				throw new ArgumentOutOfRangeException("nBins", nBins, "a histogram needs at least one bin");
			m_anCounts = new int[nBins];
			m_dMin = min;
			m_dMax = max;
			m_dBinWidth = (max - min) / nBins;
		}

		/// <summary>
		/// Number of samples in each bin, lowest bin first.
		/// </summary>
		public int[] Counts { get { return m_anCounts; } }

		/// <summary>
		/// Counts the values; values outside [min, max] go to the first or last bin.
		/// </summary>
		public void AddData(double[] adValues)
		{
			int nLast = m_anCounts.Length - 1;
			foreach (double d in adValues)
			{
				int nBin = (m_dBinWidth > 0) ? (int)Math.Floor((d - m_dMin) / m_dBinWidth) : 0;
				m_anCounts[Math.Min(Math.Max(nBin, 0), nLast)]++;
			}
			m_nTotal += adValues.Length;
		}

		/// <summary>
		/// The value below which dPercent percent of the samples lie.
		/// </summary>
		public double LowerPercentClip(double dPercent)
		{
			return ValueAtCount(m_nTotal * dPercent / 100.0);
		}

		/// <summary>
		/// The value above which dPercent percent of the samples lie.
		/// </summary>
		public double UpperPercentClip(double dPercent)
		{
			return ValueAtCount(m_nTotal * (100.0 - dPercent) / 100.0);
		}

		// The value below which dCount samples lie, interpolated inside its bin.
		private double ValueAtCount(double dCount)
		{
			if (dCount <= 0)
				return m_dMin;
			double dBelow = 0;
			for (int i = 0; i < m_anCounts.Length; i++)
			{
				if (m_anCounts[i] > 0 && dBelow + m_anCounts[i] >= dCount)
					return m_dMin + (i + (dCount - dBelow) / m_anCounts[i]) * m_dBinWidth;
				dBelow += m_anCounts[i];
			}
			return m_dMax;
		}
	}
}
