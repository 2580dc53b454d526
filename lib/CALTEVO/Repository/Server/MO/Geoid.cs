/*
 * Shifts each height in an array by a geoid value bilinearly interpolated from a
 * latitude/longitude grid, subtracting it when bToGeoid is set and adding it otherwise. The
 * constructor deserializes every XML descriptor in a folder into GeoidInfo records. Adjust takes
 * the bounding box of the input points. Only when that box is not inside the grid already cached
 * in m_afData does it choose the descriptors covering the box, allocate a grid over their union
 * and fill it through loadFile. m_extentRect, the two intervals and m_afData are shared state that
 * Adjust sets before loadFile reads them.
 */
#region namespaces
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Drawing; // for Rectangle and Point
using System.Security.Cryptography;

using ESRI.MapObjects2.Core;

using CALTEVO.Repository.Shared;
using CALTEVO.Repository;
#endregion

namespace CALTEVO.Repository.Server.MO 
{
	public class Geoid
	{
		/// <summary>
		/// Holds every descriptor found at construction, and Adjust selects from these each time it
		/// reloads the grid.
		/// </summary>
		GeoidInfo[] m_aGeoidInfo = null;
		string m_strFolder = null;

		/// <summary>
		/// Gives the longitude (X) and latitude (Y) extent of m_afData. It starts empty, and
		/// Contains on an empty rectangle is false, so the first Adjust call always loads.
		/// </summary>
		System.Drawing.RectangleF m_extentRect;

		/// <summary>
		/// Grid spacing in decimal degrees, seeded so the first bounding box can be padded before
		/// any file is chosen; a load replaces it with the chosen file's spacing.
		/// </summary>
		double m_dLatInterval;
		double m_dLonInterval;

		/// <summary>
		/// Indexed [latitude row, longitude column], with row 0 at m_extentRect.Y and column 0 at
		/// m_extentRect.X.
		/// </summary>
		float[,] m_afData;

		public Geoid(string  strFolder) 
		{
			m_strFolder = strFolder;

			string[] astrFiles = Directory.GetFiles(strFolder, "*.xml");

			if (astrFiles.Length == 0) 
			{
				throw new Exception("No geoid info files!");
			}

			GeoidInfo[] aGeoidInfo = new GeoidInfo[astrFiles.Length];

			int iArrayPos = 0;
			FileStream fs = null;
			foreach (string strFile in astrFiles) 
			{
				fs = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				XmlSerializer x = new XmlSerializer(typeof(GeoidInfo));

				aGeoidInfo[iArrayPos++] = (GeoidInfo)x.Deserialize(fs);
				fs.Close();
			}

			m_aGeoidInfo = aGeoidInfo;

			m_afData = null;

			// the shift factors should be 1/60, not 1/60/60
			m_dLatInterval = 1.0/60.0;
			m_dLonInterval = 1.0/60.0;
		}

		public double SampleLatInterval { get { return m_dLatInterval; } }
		public double SampleLonInterval { get { return m_dLonInterval; } }

		public string PathToDataFiles { get { return m_strFolder; } }

		public GeoidInfo[] geoidInfo { get { return m_aGeoidInfo; } }

		public System.Drawing.RectangleF ExtentRect { get { return m_extentRect; } }

		/// <summary>
		/// adLat is read at adLon's positions, so it needs at least as many elements, and adLon
		/// must be non-empty. For a 0 to 360 grid, adLon is rewritten in place. Points outside
		/// coverage throw rather than return false.
		/// </summary>
		public bool Adjust(double[] adLon, double[] adLat, ref double[] adZ, double dZUnitScaleFactor, bool bToGeoid)
		{
			double dLat, dMinLat, dMaxLat;
			double dLon, dMinLon, dMaxLon;
			dMinLat = dMaxLat = adLat[0];
			dMinLon = dMaxLon = adLon[0];

			// is the geoid file 0-360?
			bool bZeroTo360 = false;
			// A single descriptor spanning 0 to 360 is treated as a global grid: it is taken
			// whatever the box, and longitudes are later moved into that range.
			if (m_aGeoidInfo.Length == 1) 
			{
				GeoidInfo gi = m_aGeoidInfo[0];
				if (gi.StartLon == 0 && gi.EndLon == 360.0) 
				{
					bZeroTo360 = true;
				}
			}

			int i = 0;
			foreach (double dTmp in adLon) 
			{
				dLon = dTmp;
				if (dLon < dMinLon) 
				{
					dMinLon = dLon;
				}
				else if (dLon > dMaxLon) 
				{
					dMaxLon = dLon;
				}

				dLat = adLat[i];
				if (dLat < dMinLat) 
				{
					dMinLat = dLat;
				}
				else if (dLat > dMaxLat) 
				{
					dMaxLat = dLat;
				}

				i++;
			}

			System.Drawing.RectangleF extentRect = new System.Drawing.RectangleF((float)dMinLon, (float)dMinLat, (float)(dMaxLon-dMinLon), (float)(dMaxLat-dMinLat));
			
			// Pads by 1.1 cells per side, about 0.0183 degrees at 1/60 spacing, so points on the
			// box edge still have a neighbouring row and column for interpolation.
			extentRect.Inflate((float)(m_dLonInterval*1.1), (float)(m_dLatInterval*1.1));

			int numRows = 0;
			int numCols = 0;

			// do we need to load in more geoid data?
			if (!isMBRContained(extentRect, m_extentRect)) 
			{
				ArrayList alGeoidInfo = new ArrayList();

				foreach (GeoidInfo gi in m_aGeoidInfo) 
				{
					if (bZeroTo360) 
					{
						alGeoidInfo.Add(gi);
						break;
					}
					else if (extentRect.IntersectsWith(gi.GetExtentRect())) 
					{
						alGeoidInfo.Add(gi);
					}
				}

				if (alGeoidInfo.Count == 0) 
				{
					throw new Exception("geoid coverage error!");
				}

				// A single file that holds the whole box is preferred, so the grid comes from one
				// source. Otherwise every overlapping file is merged.
				if (alGeoidInfo.Count > 1) 
				{
					GeoidInfo giWithEntireExtent = null;
					foreach (GeoidInfo gi in alGeoidInfo) 
					{
						if (isMBRContained(extentRect, gi.GetExtentRect())) 
						{
							giWithEntireExtent = gi;
							break;
						}
					}
					if (giWithEntireExtent != null) 
					{
						alGeoidInfo.Clear();
						alGeoidInfo.Add(giWithEntireExtent);
					}
				}


				// set intervals

				GeoidInfo gi1 = (GeoidInfo)alGeoidInfo[0];
				// Every chosen file must share gi1's spacing; loadFile throws on a mismatch.
				System.Drawing.RectangleF allFilesExtentRect = gi1.GetExtentRect();

				m_dLatInterval = gi1.LatInterval;
				ToDecimalDegrees(ref m_dLatInterval, gi1.IntervalUnits);

				m_dLonInterval = gi1.LonInterval;
				ToDecimalDegrees(ref m_dLonInterval, gi1.IntervalUnits);
			
				i = 1;
				while (i < alGeoidInfo.Count) 
				{
					allFilesExtentRect = System.Drawing.RectangleF.Union(allFilesExtentRect, ((GeoidInfo)alGeoidInfo[i]).GetExtentRect());
					i++;
				}

				m_extentRect = allFilesExtentRect;

				// These count grid nodes, hence the +1: an extent 1 degree tall at 1/60 spacing
				// gives 61 rows.
				numRows = (int)Math.Round(allFilesExtentRect.Height/m_dLatInterval) + 1;
				numCols = (int)Math.Round(allFilesExtentRect.Width/m_dLonInterval) + 1;

				// Cells that no chosen file covers keep the value 0.
				m_afData = new float[numRows, numCols];

				foreach (GeoidInfo gi in alGeoidInfo) 
				{
					loadFile(gi);
				}
			}
			else 
			{
				// Reuses the cached grid, whose dimensions follow from the stored extent and
				// intervals.
				numRows = (int)Math.Round(m_extentRect.Height/m_dLatInterval) + 1;
				numCols = (int)Math.Round(m_extentRect.Width/m_dLonInterval) + 1;
			}

			double dUnitScaleFactor = 1/dZUnitScaleFactor;
			i = 0;
			double dR1, dR2;
			int iRow, iCol;
			double dDeltaRow, dDeltaCol;

			double dMinRow = m_extentRect.Y;

			double dMinColZeroTo360 = m_extentRect.X;

			double dRowShiftFactor = 1.0/m_dLatInterval;
			double dColShiftFactor = 1.0/m_dLonInterval;

			if (bZeroTo360) 
			{
				for (int j = 0; j < adLon.Length; j++) 
				{
					if (adLon[j] < 0) adLon[j] += 360.0;
				}
			}

			foreach (double dTmp in adLon) 
			{
				dLon = dTmp;
				double dColShiftFactor2 = (dLon - dMinColZeroTo360)*dColShiftFactor;
				// Example: lon -120.5 on a grid starting at -121 with 1/60 spacing gives 30, so
				// iCol is 30 and dDeltaCol is 0.
				iCol = (int)Math.Floor(dColShiftFactor2);
				dDeltaCol = dColShiftFactor2 - iCol;

				dLat = adLat[i];
				double dRowShiftFactor2 = (dLat - dMinRow)*dRowShiftFactor;
				iRow = (int)Math.Floor(dRowShiftFactor2);

				dDeltaRow = dRowShiftFactor2 - iRow;

				// The last row and column are rejected because interpolation also reads iRow+1 and
				// iCol+1.
				if (iRow < 0 || iRow >= numRows - 1 || iCol < 0 || iCol >= numCols - 1) 
				{
					throw new GCRepositoryException("Geoid Coverage Error.");
				}

				// Interpolates along longitude in rows iRow and iRow+1, then blends the two by
				// dDeltaRow. With dDeltaCol 0.25 and dDeltaRow 0.5, the four corners weigh 0.375,
				// 0.125, 0.375 and 0.125.
				dR1 = m_afData[iRow, iCol]*(1.0-dDeltaCol)+ m_afData[iRow, iCol+1]*dDeltaCol;
				dR2 = m_afData[iRow+1, iCol] *(1.0-dDeltaCol)+ m_afData[iRow+1, iCol+1]*dDeltaCol;

				double dBilinearInterpolation = dR1*(1-dDeltaRow) + dR2*dDeltaRow;
				if (bToGeoid) 
				{
					// Dividing by dZUnitScaleFactor converts grid units to the caller's units; a
					// factor of 2 halves the shift.
					adZ[i] -= dBilinearInterpolation*dUnitScaleFactor;
				}
				else 
				{
					adZ[i] += dBilinearInterpolation*dUnitScaleFactor;
				}
				i++;
			}

			return true;
		}

		/// <summary>
		/// Returns true only when all four corners of mbr lie in extentRect. RectangleF.Contains
		/// excludes the right and bottom edges, so a box reaching those edges forces a reload.
		/// </summary>
		private static bool isMBRContained(System.Drawing.RectangleF mbr, System.Drawing.RectangleF extentRect) 
		{
			bool bIsContained = false;

			if (mbr.IntersectsWith(extentRect)) 
			{
				bIsContained = extentRect.Contains(mbr.X, mbr.Y) && 
					extentRect.Contains(mbr.X+mbr.Width, mbr.Y) && 
					extentRect.Contains(mbr.X+mbr.Width, mbr.Y+mbr.Height)  && 
					extentRect.Contains(mbr.X, mbr.Y+mbr.Height);
			}
			
			return bIsContained;
		}

		/// <summary>
		/// Copies one binary file's floats into the block of m_afData at the file's offset from
		/// m_extentRect. iRowOffset and iMaxI are column (longitude) indices, and iColOffset and
		/// iMaxJ are row (latitude) indices.
		/// </summary>
		bool loadFile(GeoidInfo gi) 
		{
			bool bResult = true;

			double latInterval = gi.LatInterval;
			double lonInterval = gi.LonInterval;

			ToDecimalDegrees(ref latInterval, gi.IntervalUnits);
			ToDecimalDegrees(ref lonInterval, gi.IntervalUnits);

			bool bIntervalMismatch = true;
			// Compares within a tolerance, because unit conversion can leave equal spacings
			// slightly apart.
			if (Math.Abs(latInterval-m_dLatInterval) < 0.0000000001 && 
				Math.Abs(lonInterval-m_dLonInterval) < 0.0000000001) 
			{
				bIntervalMismatch = false;
			}

			if (bIntervalMismatch) 
			{
				throw new Exception("Geoid file interval mismatch!");
			}

			int iRowStepSign = 1; //will need -1 if northsouth: EndLat-StartLat < 0 in the xml
			int iColStepSign = 1; //will need -1 if eastwest: EndLon-StartLon < 0 in the xml
			
			// A descending range means the file stores that axis from its high end, so the
			// matching loop below walks its index downward.
			if (gi.StartLon > gi.EndLon) 
			{
				iColStepSign = -1;
			}

			if (gi.StartLat > gi.EndLat) 
			{
				iRowStepSign = -1;
			}

			System.Drawing.RectangleF extentRect = gi.GetExtentRect();
			// Example: a file starting at lon -125 in a grid starting at -130 with 1/60 spacing
			// lands at column 300.
			int iRowOffset = (int) Math.Round((extentRect.X-m_extentRect.X)/m_dLonInterval);
			int iColOffset = (int) Math.Round((extentRect.Y-m_extentRect.Y)/m_dLatInterval);

			int iTotalCols = (int)Math.Round(extentRect.Width/m_dLonInterval) + 1;
			int iTotalRows = (int)Math.Round(extentRect.Height/m_dLatInterval) + 1;

			int iMaxI = iRowOffset + iTotalCols - 1;

			int iMaxJ = iColOffset + iTotalRows - 1;

			// fully read in the file!
			string strFilePathname = Path.Combine(this.PathToDataFiles, gi.Filename);

			FileStream fs = new FileStream(strFilePathname, FileMode.Open, FileAccess.Read);
			BinaryReader br = new BinaryReader(fs);

			// Skips the header so the next read is the first grid value.
			br.ReadBytes(gi.HeaderBytes);  // read the header

			// Row-major files store whole latitude rows with longitude varying fastest. The others
			// store whole longitude columns. BinaryReader reads each value as little-endian
			// float32.
			if (gi.RowMajor) 
			{
				if (iColStepSign > 0) 
				{
					if (iRowStepSign > 0) 
					{
						for (int j = iColOffset; j <= iMaxJ; j++) 
						{
							for (int i = iRowOffset; i <= iMaxI; i++) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
					else 
					{
						for (int j = iMaxJ; j >= iColOffset; j--) 
						{
							for (int i = iRowOffset; i <= iMaxI; i++) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
				}
				else 
				{
					if (iRowStepSign > 0) 
					{
						for (int j = iColOffset; j <= iMaxJ; j++) 
						{
							for (int i = iMaxI; i >= iRowOffset; i--) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
					else 
					{
						for (int j = iMaxJ; j >= iColOffset; j--) 
						{
							for (int i = iMaxI; i >= iRowOffset; i--) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
				}
			}
			else 
			{
				if (iColStepSign > 0) 
				{
					if (iRowStepSign > 0) 
					{
						for (int i = iRowOffset; i <= iMaxI; i++) 
						{
							for (int j = iColOffset; j <= iMaxJ; j++) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
					else 
					{
						for (int i = iRowOffset; i <= iMaxI; i++) 
						{
							for (int j = iMaxJ; j >= iColOffset; j--) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
				}
				else 
				{
					if (iRowStepSign > 0) 
					{
						for (int i = iMaxI; i >= iRowOffset; i--) 
						{
							for (int j = iColOffset; j <= iMaxJ; j++) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
					else 
					{
						for (int i = iMaxI; i >= iRowOffset; i--) 
						{
							for (int j = iMaxJ; j >= iColOffset; j--) 
							{
								m_afData[j, i] = br.ReadSingle();
							}
						}
					}
				}
			}

			br.Close();
			fs.Close();

			return bResult;
		}

		/// <summary>
		/// Any unit other than seconds or minutes passes through unchanged, as degrees; 60 seconds
		/// becomes 1/60 degree.
		/// </summary>
		private static void ToDecimalDegrees(ref double val, GeoidInfo.GeographicUnits units) 
		{
			if (GeoidInfo.GeographicUnits.Seconds == units) 
			{
				val = val*(1.0/3600.0);
			}
			else if (GeoidInfo.GeographicUnits.Minutes == units) 
			{
				val = val*(1.0/60.0);
			}
		}
	}
}
