using System;
using System.IO;
using System.Collections;
using System.Globalization;

using CALTEVO.TiffLib;

namespace CALTEVO.Raster
{
	/// <summary>
	/// Represents a means for getting raster data from a DataSet Element Handler
	/// </summary>
	public class RasterDataServer
	{
		private string m_filename = "";
		private uint m_uiCacheSizeMB;
		private uint m_uiCacheSizeBytes;
        private BandTransform m_bt;
        private BandTransform m_btEffective;
        private IntPtr m_tif;
		private bool m_bOpenedHere;

		private uint m_uiBitsPerSample;
		private uint m_uiFileSamplesPerPixel;
		private uint m_uiCachedSamplesPerPixel;
		private uint m_uiCachedSamplesPerTile;
		private uint m_uiCachedBytesPerSample;
		private uint m_uiCachedBytesPerTile;
		private uint m_uiCachedBytesPerTileRow;
        private uint m_uiXTiles;
		private uint m_uiYTiles;
		private uint m_uiWidth;
		private uint m_uiHeight;
		private uint m_uiTileWidth;
		private uint m_uiTileHeight;
		private uint m_uiPixelsPerTile;
		private uint m_uiMaxNumTiles;

		private TileData [,] m_aTileData;
		private ArrayList m_alMRUList;

		// A sequence number assigned to each tile so that tiles use least
		// recently used (LRU) caching.
		private int m_nTileSeqNum;

		// A handle to the last tile read.  To speed reading pixels.
		private TileData m_tdLastTile;

		// Shift values for multiply/divide operations using powers of two
		private byte m_byTileWidthShift;
		private byte m_byTileHeightShift;

		private byte[] m_readBuffer;

		private bool m_bDataTransformRequired = true;
		private bool m_bFileIsTiled;

		private Array m_aNonImageValues = new byte[0];
		private byte[] m_aNonImage8bitValues = new byte[0];
		private uint[] m_aNonImage32bitValues = new uint[0];
		private ushort[] m_aNonImage16bitValues = new ushort[0];
		private int m_nNumNonImageValues;

		private Hashtable m_htOvInfo;
		private ushort m_usActiveOverview;


		/// <summary>
		/// Creates an instance of this class
		/// </summary>
		/// <param name="filename">The pathname of the file we will get data from</param>
		/// <param name="nCacheSizeMB">The size of the pixel data cache in megabytes</param>
		/// <param name="usInitialOV">The overview image to show initially</param>
		/// <param name="bt">Method for converting RGB data to intensity</param>
		/// <remarks>
		/// The cache sized is specified in megabytes.  Therefore a size of 8 indicates
		/// 8,000,000 bytes.
		/// </remarks>
		public RasterDataServer(IntPtr tif, uint nCacheSizeMB, ushort usInitialOV, BandTransform bt)
		{
			Initialize (tif, nCacheSizeMB, usInitialOV, bt);
		}
		public RasterDataServer(string filename, uint nCacheSizeMB, ushort usInitialOV, BandTransform bt)
		{
			m_filename = filename;
			IntPtr tif = TIFF.TIFFOpen (filename, "r");
			if ( IntPtr.Zero == tif )
			{
				throw new Exception ("Unable to open <" + filename + "> for read");
			}
			else
				m_bOpenedHere = true;

			Initialize (tif, nCacheSizeMB, usInitialOV, bt);
		}

		public RasterDataServer (IntPtr tif) : this (tif, 50, 0, BandTransform.None)
		{
		}
		public RasterDataServer (string filename) : this (filename, 50, 0, BandTransform.None)
		{
		}

		/// <summary>
		/// Gets a single pixel value via interpolation at the specified location
		/// </summary>
		/// <param name="row">Pixel row</param>
		/// <param name="column">Pixel column</param>
		/// <param name="method">Can be bilinear, or nearest neighbor</param>
		/// <param name="result">The interpolated pixel value</param>
		/// <remarks>
		/// Uses four adjacent pixels
		///	p11 = (row1, col1)
		///	p21 = (row2, col1)
		///	p12 = (row1, col2)
		///	p22 = (row2, col2)
		/// </remarks>
		/// <returns>The interpolated pixel value at (row, column) in result</returns>
		public bool InterpolatePixel (double row, double column, InterpMethod method, out byte result)
		{
			// The location offset from rows and cols are:
			//    |
			//    |
			//    |
			//    |Row Offset
			//    -------------
			//      Col Offset

			// rows and columns of the four pixels surrounding (row, col)
			uint col1 = (uint) column;
			uint row1 = (uint) row;
			uint col2 = col1 + 1;
			uint row2 = row1 + 1;

			if ( column < 0 || col2 >= m_uiWidth || row < 0 || row2 >= m_uiHeight )
			{
				result = 0;
				return false;
			}

			// The four tile
			uint xTile, yTile;
			// Lower half of p11 and p12
			TileData td;
			uint nonTileRow, nonTileCol;

			yTile = row1 >> m_byTileHeightShift;
			xTile = col1 >> m_byTileWidthShift;

			if ( xTile != m_tdLastTile.XTile || yTile != m_tdLastTile.YTile )
				td = GetTileData (xTile, yTile);
			else
				td = m_tdLastTile;

			byte [] intensityBuf;
            intensityBuf = (byte[])td.data;
            // Put us at beginning of row, minus any offset caused by the tile
            nonTileRow = ((row1 - td.yo) << m_byTileWidthShift);
			// Correct column to account for tile offset
			nonTileCol = (col1 - td.xo);
			byte p11 = intensityBuf [nonTileRow + nonTileCol];


			// Next see if we are aside a tile boundary we have not hit yet
			xTile = col2 >> m_byTileWidthShift;
			if ( xTile != td.XTile )
			{
				td = GetTileData (xTile, yTile);
				intensityBuf = (byte []) td.data;
			}
			uint colAdjust = (col2 - td.xo);
			byte p12 = intensityBuf [nonTileRow + colAdjust];


			// Move to next row down if across a tile boundary
			yTile = row2 >> m_byTileHeightShift;
			if ( yTile != td.YTile )
			{
                td = GetTileData(xTile, yTile);
                intensityBuf = (byte[])td.data;
			}
			// Put us at beginning of row, minus any offset caused by the tile
            nonTileRow = ((row2 - td.yo) << m_byTileWidthShift);
			byte p22 = intensityBuf [nonTileRow + colAdjust];

			xTile = col1 >> m_byTileWidthShift;
			if ( xTile != td.XTile )
			{
				td = GetTileData (xTile, yTile);
                intensityBuf = (byte[])td.data;
			}
			byte p21 = intensityBuf [nonTileRow + nonTileCol];

			double colOffset = column - col1;
			double rowOffset = row - row1;

			// Don't use values which might be marked as not containing image data
			if ( InterpMethod.Nearest != method )
			{
				foreach ( byte v in m_aNonImage8bitValues )
				{
					if ( (v == p11) || (v == p12) || (v == p21) || (v == p22) )
					{
						method = InterpMethod.Nearest;
						break;
					}
				}
			}

			switch ( method )
			{
				case InterpMethod.Nearest:
				{
					if ( colOffset < 0.5 )
					{
						if ( rowOffset < 0.5 )
							result = p11;
						else
							result = p21;
					}
					else
					{
						if ( rowOffset < 0.5 )
							result = p12;
						else
							result = p22;
					}
					break;
				}
				// Just do bilinear interpolation in any other case
				case InterpMethod.Bilinear:
				default:
				{
					double valueAtTopHorzCrossing = p11 + colOffset * (p12-p11);
					double valueAtBottomHorzCrossing = p21 + colOffset * (p22 - p21);
					result = (byte) Math.Round (valueAtTopHorzCrossing + rowOffset * (valueAtBottomHorzCrossing - valueAtTopHorzCrossing));
					break;
				}
			}

			return true;
		}

        /// <summary>
        /// Gets a single pixel color value via interpolation at the specified location
        /// </summary>
        /// <param name="row">Pixel row</param>
        /// <param name="column">Pixel column</param>
        /// <param name="method">Can be bilinear, or nearest neighbor</param>
        /// <param name="result">The interpolated pixel value</param>
        /// <remarks>
        /// Uses four adjacent pixels
        ///	p11 = (row1, col1)
        ///	p21 = (row2, col1)
        ///	p12 = (row1, col2)
        ///	p22 = (row2, col2)
        /// </remarks>
        /// <returns>The interpolated pixel value at (row, column) in result</returns>
        public bool InterpolatePixel(double row, double column, InterpMethod method, byte[] result)
        {
            // The location offset from rows and cols are:
            //    |
            //    |
            //    |
            //    |Row Offset
            //    -------------
            //      Col Offset

            if ( 1 == m_uiCachedSamplesPerPixel )
            {
                bool retVal = InterpolatePixel(row, column, method, out result[0]);
                result[1] = result[0];
                result[2] = result[0];
                return retVal;
            }

            // rows and columns of the four pixels surrounding (row, col)
            uint col1 = (uint) column;
            uint row1 = (uint) row;
            uint col2 = col1 + 1;
            uint row2 = row1 + 1;

            if ( column < 0 || col2 >= m_uiWidth || row < 0 || row2 >= m_uiHeight )
            {
                result = new byte[3];
                return false;
            }

            // The four tile
            uint xTile, yTile;
            // Lower half of p11 and p12
            TileData td;
            uint nonTileRow, nonTileCol;

            yTile = row1 >> m_byTileHeightShift;
            xTile = col1 >> m_byTileWidthShift;

            if ( xTile != m_tdLastTile.XTile || yTile != m_tdLastTile.YTile )
                td = GetTileData (xTile, yTile);
            else
                td = m_tdLastTile;

            byte [] intensityBuf;
            intensityBuf = (byte[])td.data;
            // Put us at beginning of row, minus any offset caused by the tile
            nonTileRow = (m_uiCachedSamplesPerPixel * (row1 - td.yo) << m_byTileWidthShift);
            // Correct column to account for tile offset
            nonTileCol = (m_uiCachedSamplesPerPixel * (col1 - td.xo));
            int arrIndex = (int) (nonTileRow + nonTileCol);
            byte [] p11 = new byte[4];
            Array.Copy(intensityBuf, arrIndex, p11, 0, 3);

            // Next see if we are beside a tile boundary we have not hit yet
            xTile = col2 >> m_byTileWidthShift;
            if ( xTile != td.XTile )
            {
                td = GetTileData (xTile, yTile);
                intensityBuf = (byte []) td.data;
            }
            uint colAdjust = m_uiCachedSamplesPerPixel * (col2 - td.xo);
            arrIndex = (int) (nonTileRow + colAdjust);
            byte [] p12 = new byte[4];
            Array.Copy(intensityBuf, arrIndex, p12, 0, 3);


            // Move to next row down if across a tile boundary
            yTile = row2 >> m_byTileHeightShift;
            if ( yTile != td.YTile )
            {
                td = GetTileData(xTile, yTile);
                intensityBuf = (byte[])td.data;
            }
            // Put us at beginning of row, minus any offset caused by the tile
            nonTileRow = m_uiCachedSamplesPerPixel * ((row2 - td.yo) << m_byTileWidthShift);
            arrIndex = (int) (nonTileRow + colAdjust);
            byte [] p22 = new byte[4];
            Array.Copy(intensityBuf, arrIndex, p22, 0, 3);

            xTile = col1 >> m_byTileWidthShift;
            if ( xTile != td.XTile )
            {
                td = GetTileData (xTile, yTile);
                intensityBuf = (byte []) td.data;
            }
            arrIndex = (int) (nonTileRow + nonTileCol);
            byte [] p21 = new byte[4];
            Array.Copy(intensityBuf, arrIndex, p21, 0, 3);

            double colOffset = column - col1;
            double rowOffset = row - row1;

            // Don't use values which might be marked as not containing image data
            if ( InterpMethod.Nearest != method )
            {
                foreach ( UInt32 v in m_aNonImage32bitValues )
                {
                    if ( (v == BitConverter.ToUInt32(p11, 0)) || (v == BitConverter.ToUInt32(p12, 0)) ||
                        (v == BitConverter.ToUInt32(p21, 0)) || (v == BitConverter.ToUInt32(p22, 0)) )
                    {
                        method = InterpMethod.Nearest;
                        break;
                    }
                }
            }


            switch ( method )
            {
                case InterpMethod.Nearest:
                {
                    if ( colOffset < 0.5 )
                    {
                        if ( rowOffset < 0.5 )
                        {
                            Array.Copy(p11, result, m_uiCachedSamplesPerPixel);
                        }
                        else
                        {
                            Array.Copy(p21, result, m_uiCachedSamplesPerPixel);
                        }
                    }
                    else
                    {
                        if ( rowOffset < 0.5 )
                        {
                            Array.Copy(p12, result, m_uiCachedSamplesPerPixel);
                        }
                        else
                        {
                            Array.Copy(p22, result, m_uiCachedSamplesPerPixel);
                        }
                    }
                    break;
                }
                // Just do bilinear interpolation in any other case
                case InterpMethod.Bilinear:
                default:
                {
                    for ( int i = 0; i < m_uiCachedSamplesPerPixel; ++i )
                    {
                        double valueAtTopHorzCrossing = p11[i] + colOffset * (p12[i]-p11[i]);
                        double valueAtBottomHorzCrossing = p21[i] + colOffset * (p22[i] - p21[i]);
                        result[i] = (byte) Math.Round (valueAtTopHorzCrossing + rowOffset * (valueAtBottomHorzCrossing - valueAtTopHorzCrossing));
                    }
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets a single pixel value via interpolation at the specified location
        /// </summary>
        /// <param name="row">Pixel row</param>
        /// <param name="column">Pixel column</param>
        /// <param name="method">Can be bilinear, or nearest neighbor</param>
        /// <param name="result">The interpolated pixel value</param>
        /// <remarks>
        /// Uses four adjacent pixels
        ///	p11 = (row1, col1)
        ///	p21 = (row2, col1)
        ///	p12 = (row1, col2)
        ///	p22 = (row2, col2)
        /// </remarks>
        /// <returns>The interpolated pixel value at (row, column) in result</returns>
        public bool InterpolatePixel (double row, double column, InterpMethod method, out UInt16 result)
        {
            result = 0;
            return false;
        }


		/// <summary>
		/// Fills a rectangular region
		/// </summary>
		/// <param name="firstRow">First row to fill</param>
		/// <param name="firstCol">First column to fill</param>
		/// <param name="numRows">How many rows to fill</param>
		/// <param name="numCols">How many columns to fill</param>
		public void FillRect (uint firstRow, uint firstCol, uint numRows, uint numCols, Array data)
		{
		}

		/// <summary>
		/// Gets the number of full res samples spanned by an overview sample
		/// </summary>
		/// <param name="usOvNum">The overview image of interest</param>
		/// <returns>The samples per pixel</returns>
		public double GetFullResSamplesPerOVSample (ushort usOvNum)
		{
			OverViewInfo fullRes = (OverViewInfo) m_htOvInfo [(ushort) 0];
			OverViewInfo ov = (OverViewInfo) m_htOvInfo [usOvNum];

			if ( null != ov )
			{
				if ( fullRes.height > fullRes.width )
				{
					return (((double) fullRes.height) / ov.height);
				}
				else
				{
					return (((double) fullRes.width) / ov.width);
				}
			}

			return Double.NaN;
		}


		/// <summary>
		/// Gets the raster data for a particular tile
		/// </summary>
		/// <param name="xTile">The column of the tile</param>
		/// <param name="yTile">The row of the tile</param>
		/// <returns>Raster data consisting of 24-bit biinterlaced data</returns>
		public TileData GetTileData (uint xTile, uint yTile)
		{
			if ( ++m_nTileSeqNum == int.MaxValue )
			{
				m_nTileSeqNum = 1;
				this.ClearCache();
			}

            try
            {
                m_tdLastTile = m_aTileData [yTile, xTile];
            }
            catch(Exception ex)
            {
                string msg = ex.Message;
            }

			if ( null == m_tdLastTile )
			{
				if ( m_alMRUList.Count >= m_uiMaxNumTiles )
				{
					KickOutLRUTiles (1);
				}
				m_tdLastTile = new TileData (xTile, yTile, m_nTileSeqNum, m_uiTileWidth, m_uiTileHeight);
				ReadTileFromFile (m_tdLastTile);
				m_aTileData [yTile, xTile] = m_tdLastTile;
				m_alMRUList.Add (m_tdLastTile);
			}
			m_tdLastTile.SequenceNumber = m_nTileSeqNum;

			return m_tdLastTile;
		}

		private void ClearCache ()
		{
			foreach ( TileData td in m_alMRUList )
				m_aTileData [td.YTile, td.XTile] = null;
			m_alMRUList.Clear ();
			m_tdLastTile = new TileData ();
		}

		private void KickOutLRUTiles (int numTiles)
		{
			m_alMRUList.Sort (new compareTileSequenceNumber ());
			for (int i = 0 ; i < numTiles ; i++ )
			{
				TileData td = (TileData) m_alMRUList [0];
				m_aTileData [td.YTile, td.XTile] = null;
				m_alMRUList.RemoveAt (0);
			}
		}
        private void ReadTileFromFile(TileData td)
        {
            // Number of rows and columns to read, offset into these values
            uint xStart = td.XTile << m_byTileWidthShift;
            uint yStart = td.YTile << m_byTileHeightShift;

            if ( m_bFileIsTiled )
            {
                if ( 2 == m_uiCachedBytesPerSample )
                {
                    td.data = new ushort [m_uiCachedSamplesPerTile];
                }
                else
                {
                    td.data = new byte[m_uiCachedBytesPerTile];
                }

                if ( m_bDataTransformRequired )
                {
                    TIFF.TIFFReadTile (m_tif, m_readBuffer, xStart, yStart, 0, 0);
                    switch (m_btEffective)
                    {
                        case BandTransform.Red:
                        {
                            CopyEveryJthOfK (m_readBuffer, td.data, 0, (int) m_uiFileSamplesPerPixel);
                            break;
                        }
                        case BandTransform.Green:
                        {
                            CopyEveryJthOfK (m_readBuffer, td.data, 1, (int) m_uiFileSamplesPerPixel);
                            break;
                        }
                        case BandTransform.Blue:
                        {
                            CopyEveryJthOfK (m_readBuffer, td.data, 2, (int) m_uiFileSamplesPerPixel);
                            break;
                        }
                        case BandTransform.Largest:
                        {
                            RGBtoI (m_readBuffer, 0, td.data, 0, td.data.Length, true);
                            break;
                        }
                        case BandTransform.LinCombRGB:
                        {
                            RGBtoI (m_readBuffer, 0, td.data, 0, td.data.Length, false);
                            break;
                        }
                    }
                }
                else
                {
                    TIFF.TIFFReadTile (m_tif, (byte []) td.data, xStart, yStart, 0, 0);
                }
                return;
            }

            // If there are more than 3 tiles per row, then it is probably more
            // efficient to only store 1/3 the number of tiles.  Just use one tile's
            // worth of memory for the row being buffered.  Keep an array of one byte
            // index arrays for each tile in the row.  Any pixels not in the corresponding
            // tile locations are sent to other tile's Array objects while ending up in
            // the first tiles Array object
            bool bMultiTile = (m_uiMaxNumTiles > m_uiXTiles);
            byte [][] buffers = null;
            ushort [][] destData = null;
            Array [] otherTiles = null;
            if ( 2 == m_uiCachedBytesPerSample )
            {
                if ( bMultiTile )
                {
                    otherTiles = new Array [m_uiXTiles];
                    destData = new ushort [m_uiXTiles][];
                    for (uint i = 0 ; i < m_uiXTiles; ++i )
                    {
                        otherTiles[i] = destData[i] = new ushort [m_uiCachedSamplesPerTile];
                    }
                }
                else
                {
                    otherTiles = new Array [1];
                    destData = new ushort [1][];
                    otherTiles [0] = destData[0] = new ushort [m_uiCachedSamplesPerTile];
                }
            }
            else
            {
                if ( bMultiTile )
                {
                    otherTiles = new Array [m_uiXTiles];
                    buffers = new byte [m_uiXTiles][];
                    for (uint i = 0 ; i < m_uiXTiles; ++i )
                    {
                        otherTiles[i] = buffers[i] = new byte [m_uiCachedBytesPerTile];
                    }
                }
                else
                {
                    otherTiles = new Array [1];
                    buffers = new byte [1][];
                    otherTiles [0] = buffers[0] = new byte [m_uiCachedBytesPerTile];
                }
            }

            // For every row in the data we read, copy contiguous pixels to the buffer for the
            // appropriate tile buffer
            uint destDataColOffset = 0;
            int lastTileWidth = (int) m_uiWidth - (((int)m_uiXTiles - 1) * (int) m_uiTileWidth);
            for (uint rowOffset = 0; rowOffset < m_uiTileHeight; rowOffset++)
            {
                // Read in the blob of data for this row
                TIFF.TIFFReadScanline (m_tif, m_readBuffer, yStart + rowOffset, 0);

                if ( m_bDataTransformRequired )
                {
                    Array dest;
                    int nTileWidth;
                    uint dataSeqOffset = rowOffset * m_uiTileWidth;

                    switch (m_uiBitsPerSample)
                    {
                        case 8:
                        {
                            if ( bMultiTile )
                            {
                                int destTileByteOffset = 0;
                                // Write to each of the n-1 lower tiles who are not aside an edge of the data
                                for (int i = 0 ; i < (int) (m_uiXTiles - 1); destTileByteOffset+=(int)( m_uiFileSamplesPerPixel*m_uiTileWidth), i++)
                                {
                                    dest = otherTiles [i];

                                    switch (m_btEffective)
                                    {
                                        case BandTransform.Red:
                                        {
                                            CopyEveryJthOfK (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, 0, (int) m_uiFileSamplesPerPixel, (int) m_uiTileWidth);
                                            break;
                                        }
                                        case BandTransform.Green:
                                        {
                                            CopyEveryJthOfK (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, 1, (int) m_uiFileSamplesPerPixel, (int) m_uiTileWidth);
                                            break;
                                        }
                                        case BandTransform.Blue:
                                        {
                                            CopyEveryJthOfK (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, 2, (int) m_uiFileSamplesPerPixel, (int) m_uiTileWidth);
                                            break;
                                        }
                                        case BandTransform.Largest:
                                        {
                                            RGBtoI (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, (int)m_uiTileWidth, true);
                                            break;
                                        }
                                        case BandTransform.LinCombRGB:
                                        {
                                            RGBtoI (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, (int)m_uiTileWidth, false);
                                            break;
                                        }
                                    }
                                }

                                dest = otherTiles [m_uiXTiles-1];
                                switch (m_btEffective)
                                {
                                    case BandTransform.Red:
                                    {
                                        CopyEveryJthOfK (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, 0, (int) m_uiFileSamplesPerPixel, lastTileWidth);
                                        break;
                                    }
                                    case BandTransform.Green:
                                    {
                                        CopyEveryJthOfK (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, 1, (int) m_uiFileSamplesPerPixel, lastTileWidth);
                                        break;
                                    }
                                    case BandTransform.Blue:
                                    {
                                        CopyEveryJthOfK (m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, 2, (int) m_uiFileSamplesPerPixel, lastTileWidth);
                                        break;
                                    }
                                    case BandTransform.Largest:
                                    {
                                        RGBtoI(m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, lastTileWidth, true);
                                        break;
                                    }
                                    case BandTransform.LinCombRGB:
                                    {
                                        RGBtoI(m_readBuffer, destTileByteOffset, dest, (int) dataSeqOffset, lastTileWidth, false);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // More efficient to store only one tile per row, so just write over the row buffer each
                                // time we read a new row, sending it target's Array object (0 and only index into buffer)
                                nTileWidth = (int) ((td.XTile == m_uiXTiles-1) ? (uint) lastTileWidth : m_uiTileWidth);
                                switch (m_btEffective)
                                {
                                    case BandTransform.Red:
                                    {
                                        CopyEveryJthOfK (m_readBuffer, (int) (td.xo * m_uiFileSamplesPerPixel), dest = otherTiles[0], (int) dataSeqOffset, 0, (int) m_uiFileSamplesPerPixel, nTileWidth);
                                        break;
                                    }
                                    case BandTransform.Green:
                                    {
                                        CopyEveryJthOfK (m_readBuffer, (int) (td.xo * m_uiFileSamplesPerPixel), dest = otherTiles[0], (int) dataSeqOffset, 1, (int) m_uiFileSamplesPerPixel, nTileWidth);
                                        break;
                                    }
                                    case BandTransform.Blue:
                                    {
                                        CopyEveryJthOfK (m_readBuffer, (int) (td.xo * m_uiFileSamplesPerPixel), dest = otherTiles[0], (int) dataSeqOffset, 2, (int) m_uiFileSamplesPerPixel, nTileWidth);
                                        break;
                                    }
                                    case BandTransform.Largest:
                                    {
                                        RGBtoI (m_readBuffer, (int) (td.xo * m_uiFileSamplesPerPixel), dest = otherTiles[0], (int) dataSeqOffset, nTileWidth, true);
                                        break;
                                    }
                                    case BandTransform.LinCombRGB:
                                    {
                                        RGBtoI (m_readBuffer, (int) (td.xo * m_uiFileSamplesPerPixel), dest = otherTiles[0], (int) dataSeqOffset, nTileWidth, false);
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                        case 16:
                        default:
                        {
                            throw new RasterDataServerException("Only 8-bit grayscale or 24-bit RGB imagery is supported.");
                        }
                    }
                }
                else if ( 1 == m_uiCachedBytesPerSample )
                {
                    if ( bMultiTile )
                    {
                        // Write 1/nxTiles of the row, starting at &buffers[0] offset by
                        // the number of bytes per row read, per tile.  This will continue
                        // n times until the end of every row is at its location in Data
                        int bytesRead = 0;
                        for ( int i = 0 ; i < m_uiXTiles; ++i )
                        {
                            int bytesToCopy = (int) Math.Min (m_uiCachedBytesPerTileRow, (uint) Math.Max (0, m_readBuffer.Length - bytesRead));
                            System.Array.Copy (m_readBuffer, bytesRead, buffers[i], destDataColOffset, bytesToCopy);
                            bytesRead += (int) m_uiCachedBytesPerTileRow;
                        }
                        destDataColOffset += m_uiCachedBytesPerTileRow;
                    }
                    else
                    {
                        int srcOffset = ((int) td.xo * (int) m_uiCachedSamplesPerPixel);
                        int bytesToCopy = (int) Math.Min (m_uiCachedBytesPerTileRow, (uint) Math.Max (0, m_readBuffer.Length - srcOffset));
                        System.Array.Copy (m_readBuffer, srcOffset, buffers[0], rowOffset * m_uiCachedBytesPerTileRow, bytesToCopy);
                    }
                }
            }

            // Try the 0-end adjacent tiles first since it is cheaper and could potentially save
            // up a lot of misses
            if ( bMultiTile )
            {
                // Don't make the tiles using new values if it will cause the sequence
                // number to increment to the max int allowed.
                if ( (int.MaxValue - m_nTileSeqNum) < m_uiXTiles )
                {
                    m_nTileSeqNum = 1;
                    td.SequenceNumber = m_nTileSeqNum;
                    ClearCache();
                }

                // Dump excess tiles
                int nTilesAfterReadKickout = (int) (m_alMRUList.Count + m_uiXTiles - 1 - m_uiMaxNumTiles);
                if ( nTilesAfterReadKickout > 0 )
                    KickOutLRUTiles (nTilesAfterReadKickout);

                for ( uint i = 0 ; i < m_uiXTiles; ++i )
                {
                    if ( i != td.XTile )
                    {
                        m_aTileData [td.YTile, i] = new TileData (i, td.YTile, m_nTileSeqNum++, m_uiTileWidth, m_uiTileHeight);
                        m_aTileData [td.YTile, i].data = otherTiles[i];
                        m_alMRUList.Add (m_aTileData [td.YTile, i]);
                    }
                    else
                    {
                        td.data = otherTiles[i];
                    }
                }

                td.SequenceNumber = m_nTileSeqNum;
            }
            else
            {
                td.data = otherTiles[0];
            }
        }

		// Cleanup
		public void Dispose()
		{
			if ( m_bOpenedHere && m_tif != IntPtr.Zero )
				TIFF.TIFFClose (m_tif);
			m_tif = IntPtr.Zero;

			m_alMRUList = null;
			m_aTileData = null;
		}



		//////////////////////////////////////////
		//              Properties              //
		//////////////////////////////////////////

		// Intensity Values that can appear around the boundary of an NITF.  E.g. this
		// lutValue is set to the value in file to interpret as "no data"
		public Array NonImageValues
		{
			get
			{
				return m_aNonImageValues;
			}
			set
			{
				// Assume to be a high bit depth image.  Used when
				//		o outputing data -- force padding of the zero depth values with 0
				//		o interpolating to know when we can ignore "no data" or "separator"
				//		  pixel values
				m_aNonImageValues = value;
				m_nNumNonImageValues = (int) (m_aNonImageValues.Length / m_uiCachedSamplesPerPixel);
                if ( (m_uiCachedSamplesPerPixel > 1 ) && ( m_uiCachedSamplesPerPixel < 5) )
				{
					// Need to pad the intensities to an int, since the arrays we use to store retrieved
					// non image values are integers.  We will only superficially order them that way
					// set to 0 and copy the values into the structure.
					byte [] uiPaddedValues = new byte[4];
					System.Array.Clear (uiPaddedValues, 0, uiPaddedValues.Length);
					m_aNonImage32bitValues = new uint [m_nNumNonImageValues];
					for (int i = 0 ; i < m_nNumNonImageValues ; ++i)
					{
						System.Array.Copy (m_aNonImageValues, i*(int)m_uiCachedSamplesPerPixel, uiPaddedValues, 0, (int) m_uiCachedSamplesPerPixel);
						m_aNonImage32bitValues [i] = BitConverter.ToUInt32 (uiPaddedValues, 0);
					}
				}
				else if ( 1 == m_uiCachedSamplesPerPixel )
				{
					if ( 1 == m_uiCachedBytesPerSample )
					{
						m_aNonImage8bitValues = (byte []) value;
					}
					else if ( 2 == m_uiCachedBytesPerSample )
					{
						m_aNonImage16bitValues = (UInt16 []) value;
					}
				}
			}
		}

		public ushort ActiveOverview
		{
			set
			{
				if ( m_usActiveOverview != value )
				{
					// Reset everything
					Initialize (m_tif, m_uiCacheSizeMB, value, m_bt);
				}
			}
			get {return m_usActiveOverview;}
		}

		public ushort NumOverviews
		{
			get	{return (ushort) m_htOvInfo.Count;}
		}

		public IntPtr TIFFHandle
		{
			get {return m_tif;}
		}

		public BandTransform BandTransform
		{
			get {return m_bt;}
		}

		public BandTransform EffectiveBandTransform
		{
			get {return m_btEffective;}
		}

		public uint SamplesPerPixel
		{
			get {return m_uiCachedSamplesPerPixel;}
		}

		public uint BytesPerSample
		{
			get {return m_uiCachedBytesPerSample;}
		}


        //////////////////////////////////////////
        //               Helpers                //
        //////////////////////////////////////////
        public static void CopyEveryJthOfK (Array src, int srcIndex, Array dest, int destIndex, int j, int k, int length)
        {
            int destUpper = destIndex + length;
            int bandOffset = srcIndex+j;
            while (destIndex < destUpper)
            {
                dest.SetValue (src.GetValue(bandOffset), destIndex++);
                bandOffset += k;
            }
        }
        public static void CopyEveryJthOfK (Array src, Array dest, int j, int k)
        {
            CopyEveryJthOfK (src, 0, dest, 0, j, k, dest.Length);
        }
        private void RGBtoI (Array src, int sindex, Array dest, int dindex, int count, bool bRigorous)
        {
            byte [] srcIntensity = (byte []) src;
            byte [] destIntensity = (byte []) dest;
            int nSkip = (int) m_uiFileSamplesPerPixel - 3;	// samples after R, G, B

			if ( bRigorous )
			{
				for (int i = dindex ; i < (dindex+count) ; ++i, sindex += nSkip)
					destIntensity [i] = Math.Max (Math.Max (srcIntensity [sindex++], srcIntensity [sindex++]), srcIntensity [sindex++]);
			}
			else
			{
				for (int i = dindex ; i < (dindex+count) ; ++i, sindex += nSkip)
					destIntensity [i] = (byte) Math.Round ((0.3*srcIntensity [sindex++] + 0.6*srcIntensity [sindex++] + 0.1*srcIntensity [sindex++]));
			}
        }

		#region Initialization
		// Allow initialization from either a filename or an open TIFF handle
		private void Initialize (IntPtr tif, uint uiCacheSizeMB, ushort usInitialOV, BandTransform bt)
		{
			try
			{
				m_tif = tif;
				m_uiCacheSizeMB = uiCacheSizeMB;
				m_uiCacheSizeBytes = 1000000 * uiCacheSizeMB;
				m_bt = bt;
				m_usActiveOverview = usInitialOV;

				m_alMRUList = new ArrayList ();
				m_tdLastTile = new TileData ();

				m_htOvInfo = new Hashtable ();
				uint ovFirstCol = 0;
				ushort ovNum = 0;
				// Will have at least one image, the full res one
				TIFF.TIFFSetDirectory (m_tif, ovNum);
				do
				{
					OverViewInfo ovInfo = new OverViewInfo ();
					ovInfo.ovNum = ovNum;
					TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_IMAGEWIDTH, ref ovInfo.width);
					TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_IMAGELENGTH, ref ovInfo.height);
					m_htOvInfo.Add (ovNum, ovInfo);
				} while ( 0 != TIFF.TIFFSetDirectory (m_tif, ++ovNum));

				TIFF.TIFFSetDirectory (m_tif, usInitialOV);

				// Need minisblack, planar = 1 for current implementation
				TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_PLANARCONFIG, ref ovFirstCol);
				if ( 1 != ovFirstCol )
				{
					throw new RasterDataServerException ("TIFF PlanarConfiguration is <" + ovFirstCol.ToString() + ">. Only <1> is supported.");
				}

				m_uiFileSamplesPerPixel = 1;	// the TIFF default when the tag is absent
				TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, ref m_uiFileSamplesPerPixel);
				TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_BITSPERSAMPLE, ref m_uiBitsPerSample);
				TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_IMAGEWIDTH, ref m_uiWidth);
				TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_IMAGELENGTH, ref m_uiHeight);

                // According to data class
				m_uiCachedSamplesPerPixel = m_uiFileSamplesPerPixel;

				if ( m_uiFileSamplesPerPixel > 1 && BandTransform.None != bt )
					m_uiCachedSamplesPerPixel = 1;

				if ( m_uiBitsPerSample <= 8 )
					m_uiCachedBytesPerSample = 1;
				else if ( m_uiBitsPerSample <= 16 )
					m_uiCachedBytesPerSample = 2;
				else
					throw new RasterDataServerException (m_uiBitsPerSample.ToString() + " bits per sample not supported.  Must be 1 to 16 bits");

				// No translation if file is one sample per pixel, 8 bits per pixel
				if ( m_uiCachedSamplesPerPixel == m_uiFileSamplesPerPixel &&
					1 == m_uiCachedBytesPerSample )
				{
					m_btEffective = BandTransform.None;
					m_bDataTransformRequired = false;
				}
				else if ( m_uiFileSamplesPerPixel >= 3 )
				{
					m_btEffective = m_bt;
				}

				if ( 0 != TIFF.TIFFIsTiled (m_tif) )
				{
					m_bFileIsTiled = true;
					// Read attached tiles if applicable
					TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_TILEWIDTH, ref m_uiTileWidth);
					TIFF.TIFFGetField (m_tif, TiffTag.TIFFTAG_TILELENGTH, ref m_uiTileHeight);
					m_uiCachedBytesPerTile = m_uiTileHeight*m_uiTileWidth*m_uiCachedBytesPerSample*m_uiCachedSamplesPerPixel;

					m_uiMaxNumTiles = m_uiCacheSizeBytes / m_uiCachedBytesPerTile;

					m_readBuffer = new byte [TIFF.TIFFTileSize (m_tif)];
				}
				else
				{
					m_bFileIsTiled = false;

					// Default to a scanline buffer, max 128x128 bytes, or fewer if the desired cache size
					// doesn't allow allocating more than that.
					m_uiTileWidth = 128;
					m_uiTileHeight = 128;

					m_uiCachedBytesPerTile = m_uiTileHeight*m_uiTileWidth*m_uiCachedBytesPerSample*m_uiCachedSamplesPerPixel;
					m_uiMaxNumTiles = m_uiCacheSizeBytes / m_uiCachedBytesPerTile;

					// Figure the smallest dimension we will allow (i.e. a row of tiles
					// is about 1/3 of the width of an array of tiles)
					uint uiMinDim = m_uiWidth / m_uiTileWidth;
					if ( uiMinDim*m_uiTileWidth < m_uiWidth )
						uiMinDim++;

					if ( m_uiMaxNumTiles < 3 * uiMinDim )
					{
						// Ensure number of tiles we hold is allowed
						m_uiMaxNumTiles = 3 * uiMinDim;
						m_uiTileHeight = (uint) Math.Sqrt(m_uiCacheSizeBytes / ((double)m_uiMaxNumTiles * m_uiCachedBytesPerSample * m_uiCachedSamplesPerPixel));
						// Round to a power of 2
						m_uiTileHeight = m_uiTileWidth = (uint)(1 << (byte)Math.Round(Math.Log(m_uiTileHeight, 2)));
						m_uiCachedBytesPerTile = m_uiTileHeight*m_uiTileWidth*m_uiCachedBytesPerSample*m_uiCachedSamplesPerPixel;
					}

					m_readBuffer = new byte [TIFF.TIFFScanlineSize (m_tif)];
				}

				// Calculate number of tiles, which depends on cached tile height/width
				m_uiXTiles = m_uiWidth / m_uiTileWidth;
				if ( m_uiXTiles*m_uiTileWidth < m_uiWidth )
					m_uiXTiles++;
				m_uiYTiles = m_uiHeight / m_uiTileHeight;
				if ( m_uiYTiles*m_uiTileHeight < m_uiHeight )
					m_uiYTiles++;

				m_byTileWidthShift = (byte) Math.Round (Math.Log (m_uiTileWidth, 2));
				m_byTileHeightShift = (byte) Math.Round (Math.Log (m_uiTileHeight, 2));

				// Tile-dependent constants for tifflib interface
				m_uiPixelsPerTile = m_uiTileHeight*m_uiTileWidth;
				m_uiCachedBytesPerTileRow = m_uiTileWidth*m_uiCachedSamplesPerPixel*m_uiCachedBytesPerSample;
				m_uiCachedSamplesPerTile = m_uiTileWidth * m_uiTileHeight * m_uiCachedSamplesPerPixel;

				// No tiles currently cached
				m_aTileData = new TileData [m_uiYTiles, m_uiXTiles];
			}
			catch ( Exception ex )
			{
				// Silent close
				if ( m_bOpenedHere )
				{
					try
					{
						TIFF.TIFFClose (m_tif);
					}
					catch {}
				}
				if ( ex is RasterDataServerException )
					throw new RasterDataServerException ("", ex);
				else
					throw new Exception ("", ex);
			}
		}
		#endregion
	}


	public class Raster
	{
		public static double[] ReadTFW(string tfwPath)
		{
			double[] transform = new double[6];
			
			StreamReader tfwReader = new StreamReader(tfwPath);
			for (int i=0; i<6; i++)
				transform[i] = Convert.ToDouble(tfwReader.ReadLine(), CultureInfo.InvariantCulture);
			tfwReader.Close();
			
			return transform;
		}

		public static ushort ChooseOverview (double dFullResPixelSize, double dDesiredPixelSize, double dOVSwitchingThreshold)
		{
			double fullResPixelsPerDesiredPixel = dDesiredPixelSize / dFullResPixelSize;

			// The switching algorithm only applies to overview imagery, so need to check
			// that we should be looking at overviews
			if ( fullResPixelsPerDesiredPixel <= 1 )
			{
				return 0;
			}

			ushort ov_upper;
			
			double desiredShiftedByPower = Math.Log (fullResPixelsPerDesiredPixel, 2);

			ov_upper = (ushort) Math.Ceiling (desiredShiftedByPower);

			// Here bounds the first index checked against the desired pixel size
			ushort ov_check_num = (ushort) Math.Floor (desiredShiftedByPower);

			int scaleFacUpper = 1 << ov_upper;
			int scaleFacLower = 1 << ov_check_num;
			double scaleThreshold = scaleFacLower + dOVSwitchingThreshold * (scaleFacUpper-scaleFacLower);
			if ( fullResPixelsPerDesiredPixel > scaleThreshold )
				return ov_upper;
			else
				return ov_check_num;
		}
	}
}
