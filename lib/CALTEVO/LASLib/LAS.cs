/*
 * Reads and writes LAS point files with point record formats 0 and 1, and keeps a copy of the
 * header, the variable length records (VLRs) and an optional tile index in shared fields. OpenRead
 * parses the public header, then readVLRInfo reopens the file to decode the VLRs, and a
 * LASPointReader is opened at the point data offset. Writing needs this order: OpenWrite on an
 * existing path, then WriteHeader, which rebuilds the file and reopens the LASPointWriter, then
 * WritePoints, and finally SetStats or updateTimeStampVLR, which patch bytes in place. GetMOCS
 * turns the GeoTIFF key records into a MapObjects coordinate system object.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using CALTEVO.GeoTiffLib;

using ESRI.MapObjects2.Core ;

namespace CALTEVO.LASLib
{
	/// <summary>
	/// LAS class for LAS 1.0 Point Records (formats 0 and 1). This class provides basic
	/// header inquiry and point reading/writing.
	/// </summary>

	public class LAS : ILAS
	{
		// Data fields
		private LASVLRHdr[] m_aVLRs;
		private LASHdr m_lasHeader;
		private string m_strFilename;
		private LASPointReader m_lasReader;
        private LASPointWriter m_lasWriter;
        /// <summary>
        /// Stays null unless a tile index VLR was decoded, and ReadTiles and
        /// GetIntersectingTileInfo return nothing while it is null.
        /// </summary>
        private LASTileInfo m_tileInfo;
        /// <summary>
        /// Set from the timestamp VLR's FILETIME value when one is found; otherwise it keeps its
        /// default value.
        /// </summary>
        public DateTime m_dateTime;
		
		// Constructors
		public LAS()
		{
            m_tileInfo = null;
		}
	
		// INTERFACE
        
		
		public void OpenRead(string Filename)
		{
			// Reads the fixed header fields in file order, then decodes the VLRs and hands the
			// data offset, format, count and record length to a new point reader. A wrong
			// signature throws before any further field is read.
			string strFileSig;

			FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read);
			// The filename has to be stored before readVLRInfo runs, because that method reopens
			// the file by this name.
			this.m_strFilename = Filename;

			BinaryReader br = new BinaryReader(fs);

			// Read signature

			char[] ach = br.ReadChars(4);
			m_lasHeader.strFileSignature = new string(ach, 0, 4);
			strFileSig = new String(ach, 0, 4);
			if (strFileSig.CompareTo("LASF") != 0)
			{
				throw new SystemException("Not an LAS file!");
			}

			
			// Read remaining header fields

			m_lasHeader.uiReserved = br.ReadUInt32();
			// The GUID is read as one uint, two ushorts and eight bytes, which is the same split
			// that WriteHeader writes back.
			m_lasHeader.uiGUID1 = br.ReadUInt32();

			m_lasHeader.usGUID2 = br.ReadUInt16();
			m_lasHeader.usGUID3 = br.ReadUInt16();
			m_lasHeader.abyGUID4 = br.ReadBytes(8);

			m_lasHeader.byVersionMajor = br.ReadByte();
			m_lasHeader.byVersionMinor = br.ReadByte();

			byte[] ab;
			ab = br.ReadBytes(32);
			// System ID and authoring software are fixed 32-byte fields; only the bytes before the
			// first zero become the string.
			m_lasHeader.strSystemID = GetZeroTerminatedString(ab);
			ab = br.ReadBytes(32);
			m_lasHeader.strAuthoringSw = GetZeroTerminatedString(ab);

			m_lasHeader.usFlightJulianDate = br.ReadUInt16();
			m_lasHeader.usYear = br.ReadUInt16();
			m_lasHeader.usHeaderSize = br.ReadUInt16();
			m_lasHeader.uiOffsetToData = br.ReadUInt32();
			m_lasHeader.uiNumVLRs = br.ReadUInt32();
			
			m_lasHeader.byPointDataFormatID = br.ReadByte();
			m_lasHeader.usPointDataRecordLen = br.ReadUInt16();
			m_lasHeader.uiNumPointRecords = br.ReadUInt32();

			m_lasHeader.auiNumPointsByReturn = new uint[5];
			for (int i=0; i<5; i++)
				m_lasHeader.auiNumPointsByReturn[i] = br.ReadUInt32();
			
			// Each reciprocal is stored next to its scale so that later conversions can multiply
			// instead of divide; a scale of zero gives an infinite reciprocal.
			m_lasHeader.dXScale = br.ReadDouble();
			m_lasHeader.dXRecipScale = 1.0 / m_lasHeader.dXScale;
			m_lasHeader.dYScale = br.ReadDouble();
			m_lasHeader.dYRecipScale = 1.0 / m_lasHeader.dYScale;
			m_lasHeader.dZScale = br.ReadDouble();
			m_lasHeader.dZRecipScale = 1.0 / m_lasHeader.dZScale;
			m_lasHeader.dXOffset = br.ReadDouble();
			m_lasHeader.dYOffset = br.ReadDouble();
			m_lasHeader.dZOffset = br.ReadDouble();
			// Bounds are stored max then min for each axis, and SetStats writes them in this same
			// order.
			m_lasHeader.dMaxX = br.ReadDouble();
			m_lasHeader.dMinX = br.ReadDouble();
			m_lasHeader.dMaxY = br.ReadDouble();
			m_lasHeader.dMinY = br.ReadDouble();
			m_lasHeader.dMaxZ = br.ReadDouble();
			m_lasHeader.dMinZ = br.ReadDouble();

			// Now let's see if we have any VLRs
			readVLRInfo();

			// Position to start of data
			br.BaseStream.Seek((long)m_lasHeader.uiOffsetToData,SeekOrigin.Begin);

			br.Close();
			fs.Close();
			
			// Open point reader
			m_lasReader = new LASPointReader();
			
			// The point reader gets the data offset, format and record length, so it can address
			// any point by index without the header.
			m_lasReader.Open(Filename, m_lasHeader.uiOffsetToData, m_lasHeader.byPointDataFormatID, m_lasHeader.uiNumPointRecords, m_lasHeader.usPointDataRecordLen);
		}

		/// <summary>
		/// Builds a string from each byte up to the first zero or the end of the array; for example
		/// bytes 'A', 'B', 0, 'C' give "AB". If every byte is nonzero, the whole array is used.
		/// </summary>
		static private string GetZeroTerminatedString(byte[] aby)
		{
			int i;
			char [] ach = new char[aby.Length];
			for (i=0 ; i<aby.Length ; i++)
			{
                if (aby[i] == 0)
				{
					break;
				}
				try
				{
					ach[i] = Convert.ToChar(aby[i]);
				}
				catch
				{
					break;
				}
			}
			return new string(ach, 0, i);
		}

		public string Filename
		{
			get
			{
				return m_strFilename;
			}
		}

		public uint Length
		{
			get
			{
				return m_lasHeader.uiNumPointRecords;
			}
		}

		public byte PointDataFormat
		{
			get
			{
				return m_lasHeader.byPointDataFormatID;
			}
		}

		public LASHdr Header
		{
			get
			{
				return m_lasHeader;
			}
		}

		public LASVLRHdr[] HeaderVLRs
		{
			get
			{
				return m_aVLRs;
			}
		}

        public LASTileInfo TileLayoutInfo
        {
            get
            {
                return m_tileInfo;
            }
        }

		/// <summary>
		/// Only SeekOrigin.Begin is accepted. The position is a point index, it is forwarded to
		/// whichever of the reader and writer exist, and the return value is always 0.
		/// </summary>
		public long Seek(uint OffsetInPts, SeekOrigin Origin)
		{
			if(SeekOrigin.Begin != Origin)
			{
				throw new Exception("NOT IMPLEMENTED!");
			}
			if(null != m_lasReader)
			{
				m_lasReader.Seek(OffsetInPts, Origin);
			}
			if(null != m_lasWriter)
			{
				m_lasWriter.Seek((int)OffsetInPts, (int)Origin);
			}
			return 0;
		}
		
		/// <summary>
		/// Seeks to the given point index before reading, so each call is independent of earlier
		/// reads; the return value is the reader's count.
		/// </summary>
		public int ReadPoints(uint nFirstPoint, LASPointFormat0[] aPts, int nPts)
		{
			int nPtsRead=0;
			if (m_lasReader == null)
			{
				return 0;
			}

			m_lasReader.Seek(nFirstPoint, SeekOrigin.Begin);
			nPtsRead = m_lasReader.Read(aPts, nPts);

			return nPtsRead;
		}

		public int ReadPoints(uint nFirstPoint, LASPointFormat1[] aPts, int nPts)
		{
			int nPtsRead=0;
			if (m_lasReader == null)
			{
				return 0;
			}

			m_lasReader.Seek(nFirstPoint, SeekOrigin.Begin);
			nPtsRead = m_lasReader.Read(aPts, nPts);

			return nPtsRead;
		}

		/// <summary>
		/// Reads from the reader's current position, so consecutive calls walk forward through the
		/// file.
		/// </summary>
		public int ReadPoints(LASPointFormat0[] aPts)
		{
			int nPtsRead=0;
			if (m_lasReader == null)
			{
				return 0;
			}

			nPtsRead = m_lasReader.Read(aPts, aPts.Length);

			return nPtsRead;
		}

		public int ReadPoints(LASPointFormat1[] aPts)
		{
			int nPtsRead=0;
			if (m_lasReader == null)
			{
				return 0;
			}

			nPtsRead = m_lasReader.Read(aPts, aPts.Length);

			return nPtsRead;
		}
		
		/// <summary>
		/// Packs six ints per point in the order X, Y, Z, intensity, classification, return number,
		/// so an array of 600 ints holds 100 points. With bFromPoint false, reading continues from
		/// the reader's current position; the point format in the header picks which record type is
		/// read.
		/// </summary>
		public int ReadPoints(bool bFromPoint, uint uiFromPoint, ref int[] nXYZICR, bool bIncludeDeletedPoints)
		{
			int len=0;
			if (m_lasReader == null)
			{
				return 0;
			}

			if(bFromPoint)
			{
				m_lasReader.Seek(uiFromPoint, SeekOrigin.Begin);
			}

			if (m_lasHeader.byPointDataFormatID == 0)
			{
				
				LASPointFormat0[] aPts = new LASPointFormat0[nXYZICR.Length/6];
				len = m_lasReader.Read(aPts, aPts.Length);
				if (len > 0)
				{
					int j=0;
					// The whole temporary array is copied, not just the first len entries, so
					// slots past the points actually read are filled from default-valued records.
					foreach(LASPointFormat0 pt in aPts)
					{
						nXYZICR[j++] = pt.X;
						nXYZICR[j++] = pt.Y;
						nXYZICR[j++] = pt.Z;
						nXYZICR[j++] = pt.I;
						nXYZICR[j++] = pt.Classification;
						nXYZICR[j++] = pt.ReturnNumber;
					}
				}
			} 
			else 
			{
				LASPointFormat1[] aPts = new LASPointFormat1[nXYZICR.Length/6];
				len = m_lasReader.Read(aPts, aPts.Length);
				if (len > 0)
				{
					int j=0;
					foreach(LASPointFormat1 pt in aPts)
					{
						nXYZICR[j++] = pt.X;
						nXYZICR[j++] = pt.Y;
						nXYZICR[j++] = pt.Z;
						nXYZICR[j++] = pt.I;
						nXYZICR[j++] = pt.Classification;
						nXYZICR[j++] = pt.ReturnNumber;
					}
				}
			}		
		
			return len;
		}
		
		/// <summary>
		/// Converts a tile's byte offset into a point index and reads every point of nTiles
		/// consecutive tiles into aPts. For example, if tile 0 starts at byte 1000 and tile 3 at
		/// byte 1600 with format 0, reading starts at point (1600-1000)/20 = 30.
		/// </summary>
		public int ReadTiles(uint nStartTile, object aPts, int nTiles)
		{
			int nPtsRead = 0;
			if(m_lasReader == null || m_tileInfo == null)
			{
				return 0;
			}

			// These are the record lengths of formats 0 and 1, the same values WriteHeader stores
			// in usPointDataRecordLen.
			int nPtSize = 20;
			if(aPts is LASPointFormat1[])
			{
				nPtSize = 28;
			}
			
			int nStartPt = (int)((m_tileInfo.tlo[nStartTile].offset - m_tileInfo.tlo[0].offset)/nPtSize );

			int numPts = 0;
			// The point count is the sum of the stored lengths of the requested tiles, and aPts
			// must be large enough to hold them all.
			for(int i=(int)nStartTile ; i<nStartTile+nTiles ; i++)
			{
				numPts += (int)m_tileInfo.tlo[i].length;
			}

			m_lasReader.Seek((uint)nStartPt, SeekOrigin.Begin);
			if(aPts is LASPointFormat0[])
			{
				nPtsRead = m_lasReader.Read((LASPointFormat0[])aPts, numPts);
			}
			else
			{
				nPtsRead = m_lasReader.Read((LASPointFormat1[])aPts, numPts);
			}
			return nPtsRead;
		}

		/// <summary>
		/// Closes both the reader and the writer if present, then clears the filename and resets
		/// the header to a new value.
		/// </summary>
		public void Close()
		{
			m_strFilename = "";
			
			if (null != m_lasReader)
			{
				m_lasReader.Close();
			}
			if (null != m_lasWriter)
			{
				m_lasWriter.Close();
			}

			m_lasHeader = new LASHdr();
		}

		/// <summary>
		/// Requires the file to exist already: the writer is created either way, but false is
		/// returned for a missing path. The writer opens at the header's current data offset, which
		/// WriteHeader later replaces.
		/// </summary>
		public bool OpenWrite(string Filename)
		{
			this.m_strFilename = Filename;
			m_lasWriter = new LASPointWriter();

			if(!File.Exists(Filename))
			{
				return false;
			}

			return m_lasWriter.Open(Filename, Header.uiOffsetToData);
		}
		
		/// <summary>
		/// Reopens the file by name, seeks past the public header, and reads every VLR into a new
		/// array. Along the way it remembers the indices of the tile index, projection and
		/// timestamp records, and decodes each one it finds. The finally block closes every reader
		/// and the file on both success and failure.
		/// </summary>
		private void readVLRInfo()
		{
			FileStream fs = null;
			BinaryReader br = null;
			BinaryReader br2 = null;
			
			try
			{
				fs = new FileStream(m_strFilename, FileMode.Open, FileAccess.Read);
				br = new BinaryReader(fs);
			
				// Position to start of VLRs
				br.BaseStream.Seek((long)m_lasHeader.usHeaderSize,SeekOrigin.Begin);
			
				// Every VLR header takes at least 54 bytes after the public header
				long lMaxVLRs = Math.Max(0L, (fs.Length - (long)m_lasHeader.usHeaderSize) / 54);
				// Each VLR header is 54 bytes, so a declared count larger than the bytes left
				// after the header can hold is rejected before the array is allocated. For
				// example, a 1000-byte file with a 227-byte header allows at most 14 VLRs.
				if ((long)m_lasHeader.uiNumVLRs > lMaxVLRs)
				{
					throw new SystemException("Invalid number of variable length records!");
				}
			
				LASVLRHdr[] aVLRs = new LASVLRHdr[m_lasHeader.uiNumVLRs];
			
				int nTileVLRIdx = -1,
					i;
				int nPTVLRIdx = -1;
				int nBinaryTimestampIdx = -1;
				for (i=0; i<(long)m_lasHeader.uiNumVLRs; i++)
				{
					br.ReadUInt16(); // reserved

					aVLRs[i].strUserID = GetZeroTerminatedString(br.ReadBytes(16));
					aVLRs[i].usRecordID = br.ReadUInt16();
					aVLRs[i].usRecordLengthAfterHeader = br.ReadUInt16();
					aVLRs[i].strDescription = GetZeroTerminatedString(br.ReadBytes(32));
					// Reading the record's data here leaves the stream at the next VLR header,
					// which is what lets the loop read the records back to back.
					aVLRs[i].abyData = br.ReadBytes((int)aVLRs[i].usRecordLengthAfterHeader);

					// A tile index is recognized only when both the record's user ID and the
					// file's system ID are "CALTEVO" and the record ID is 1.
					if( ((aVLRs[i].strUserID == "CALTEVO") && (aVLRs[i].usRecordID == 1)) )
					{
						if(m_lasHeader.strSystemID == "CALTEVO")
						{
							nTileVLRIdx = i;
						}
					}

					if((aVLRs[i].strUserID == "LASF_Projection") && 
						(aVLRs[i].usRecordID == 34735))
					{
						nPTVLRIdx = i;
					}

					if( ((aVLRs[i].strUserID == "CALTEVO") && (aVLRs[i].usRecordID == 4)) )
					{
							nBinaryTimestampIdx = i;
					}
				}

				if(-1 != nTileVLRIdx)
				{
					LASTileInfo ti = new LASTileInfo();

					// The record's bytes are the layout createTileIndexVLR writes: a version byte,
					// a reserved byte, the tile sizes, the grid origin, the column and row counts,
					// and the absolute byte offset of the tile table.
					br2 = new BinaryReader(new MemoryStream(aVLRs[nTileVLRIdx].abyData));

					br2.ReadByte();	// Version
					br2.ReadByte();	// reserved
					ti.uiTileSizeX = br2.ReadUInt32();
					ti.uiTileSizeY = br2.ReadUInt32();
					ti.iGridOriginX = br2.ReadInt32();
					ti.iGridOriginY = br2.ReadInt32();
					ti.usTileCols = br2.ReadUInt16();
					ti.usTileRows = br2.ReadUInt16();
					uint uiOffset = br2.ReadUInt32();
					br2.Close();
					br2 = null;

					// Each tile entry takes 12 bytes (offset + length) starting at uiOffset
					long lNumTiles = (long)ti.usTileCols * (long)ti.usTileRows;
					// The tile table uses 12 bytes per entry, so cols*rows*12 bytes must fit
					// between uiOffset and the end of the file. For example, 10 by 10 tiles need
					// 1200 bytes after the offset.
					long lFileLen = br.BaseStream.Length;
					if ((lNumTiles > int.MaxValue) || ((long)uiOffset > lFileLen) ||
						(lNumTiles * 12 > lFileLen - (long)uiOffset))
					{
						throw new SystemException("Invalid tile index!");
					}

					int numTiles = (int)lNumTiles;
                
					ti.tlo = new LASTileInfo.TileLengthOffset[numTiles];

					// The main reader jumps to the tile table, which lies past the VLRs; this is
					// the reason each VLR's data was read into memory first.
					br.BaseStream.Seek((long)uiOffset,SeekOrigin.Begin);

					for (int j=0; j<numTiles; j++)
					{
						ti.tlo[j] = new LASTileInfo.TileLengthOffset();

						ti.tlo[j].offset = br.ReadInt64();
						ti.tlo[j].length = br.ReadUInt32();
					}

					m_tileInfo = ti;
				}

				// Only a 24-byte key directory is decoded here, which is the size createGeoRefVLR
				// produces: four header words plus two four-word keys.
				if ((nPTVLRIdx != -1) && (aVLRs[nPTVLRIdx].usRecordLengthAfterHeader == 24))
				{
					ushort key = 0;
					br2 = new BinaryReader(new MemoryStream(aVLRs[nPTVLRIdx].abyData));
					// After four words, key holds the fourth word, which is the directory's key
					// count.
					for (short j=0; j<4; j++)
					{
						key = br2.ReadUInt16();
					}
					// When the count is 2, reading eight more words leaves key holding the value
					// word of the second key entry, and that value becomes the EPSG code.
					if (key == 2)   // GeographicTypeGeoKey
					{
						for (short j=0; j<8; j++)
						{
							key = br2.ReadUInt16();
						}
						m_lasHeader.EPSGCode = (short)key;
						
					}
					br2.Close();
					br2 = null;
				}

				if(nBinaryTimestampIdx != -1)
				{
					br2 = new BinaryReader(new MemoryStream(aVLRs[nBinaryTimestampIdx].abyData));

					br2.ReadByte();
					br2.ReadByte();
					Int64 TmStamp = br2.ReadInt64();

					// The timestamp record is two bytes of version and reserved data followed by a
					// FILETIME in UTC, as createTimeStampVLR writes it.
					m_dateTime = DateTime.FromFileTimeUtc(TmStamp);
					br2.Close();
				}

				m_aVLRs = aVLRs;
			}
			finally
			{
				if(null != br2)
				{
					br2.Close();
				}
				if(null != br)
				{
					br.Close();
				}
				if(null != fs)
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// Decodes the VLRs again from the file on disk, which also refreshes the tile info, EPSG
		/// code and timestamp, and then prints the ID fields and description of each record.
		/// </summary>
		public void displayVLRInfo()
		{
			readVLRInfo();
			foreach(LASVLRHdr VLR in m_aVLRs)
			{
				Console.WriteLine("User ID: \t\t" + VLR.strUserID);
				Console.WriteLine("Record ID: \t\t" + VLR.usRecordID.ToString());
				Console.WriteLine("Description: \t\t" + VLR.strDescription);
			}
		}

        /// <summary>
        /// Recreates the file from scratch: the header, then the VLRs (geo-reference if an EPSG
        /// code is set, then the timestamp, then the tile index if ti is given), two reserved
        /// bytes, the tile table, a two-byte terminator, and then the point data. Offsets unknown
        /// while writing are patched afterwards, and the point writer is reopened at the final data
        /// offset.
        /// </summary>
        public void WriteHeader(		LASHdr Header, LASTileInfo ti	)
		{
            // The writer from OpenWrite is closed first because FileMode.Create is about to
            // truncate the same file.
            m_lasWriter.Close();

			FileStream fs = new FileStream(m_strFilename, FileMode.Create, FileAccess.Write);
            BufferedStream buf = new BufferedStream(fs);
			BinaryWriter bw = new BinaryWriter(buf);
			
			// This writes the 227-byte header of LAS 1.0-1.2 and the point records of formats 0 and 1 as they are
			Header.usHeaderSize = 227;
			// The header size and record length are forced to the values this code's layout uses,
			// whatever the caller passed in.
			Header.usPointDataRecordLen = (ushort)(Header.byPointDataFormatID == 0 ? 20 : 28);
			m_lasHeader = Header;

			m_lasHeader.dXRecipScale = 1.0 / m_lasHeader.dXScale;
			m_lasHeader.dYRecipScale = 1.0 / m_lasHeader.dYScale;
			m_lasHeader.dZRecipScale = 1.0 / m_lasHeader.dZScale;

			char[] ach;
			int i;
			// Write signature

			ach = new char[] {'L', 'A', 'S', 'F'};
			bw.Write(ach, 0, 4);

			bw.Write(Header.uiReserved);
			
			bw.Write(Header.uiGUID1);

			bw.Write(Header.usGUID2);
			bw.Write(Header.usGUID3);
			bw.Write(Header.abyGUID4);

			bw.Write(Header.byVersionMajor);
			bw.Write(Header.byVersionMinor);

			// String fields are padded with zero bytes up to 32; a string longer than 32
			// characters gets no padding and shifts every later field.
			ach = Header.strSystemID.ToCharArray();
			bw.Write(ach);
			for (i=0;i<32-ach.Length;i++)
			{
				bw.Write((byte)0);
			}

			ach = Header.strAuthoringSw.ToCharArray();
			bw.Write(ach);
			for (i=0; i<32-ach.Length; i++)
			{
				bw.Write((byte)0);
			}

			bw.Write(Header.usFlightJulianDate);
			bw.Write(Header.usYear);
			bw.Write(Header.usHeaderSize);
			// This field is written with whatever value the caller passed and is overwritten at
			// byte 96 once the real data offset is known.
			bw.Write(Header.uiOffsetToData);

			// The count is one for the timestamp, plus one for the geo-reference and one for the
			// tile index when each is present, which matches the records written below.
			Header.uiNumVLRs = 1;
			if (Header.EPSGCode != 0) Header.uiNumVLRs += 1;
            if (null != ti) Header.uiNumVLRs++;

			bw.Write(Header.uiNumVLRs);
			m_lasHeader.uiNumVLRs = Header.uiNumVLRs;

			bw.Write(Header.byPointDataFormatID);
			bw.Write(Header.usPointDataRecordLen);
			bw.Write(Header.uiNumPointRecords);

			for (i=0; i<5; i++)
			{
				bw.Write(Header.auiNumPointsByReturn[i]);
			}

			bw.Write(Header.dXScale);
			bw.Write(Header.dYScale);
			bw.Write(Header.dZScale);
			bw.Write(Header.dXOffset);
			bw.Write(Header.dYOffset);
			bw.Write(Header.dZOffset);
			bw.Write(Header.dMaxX);
			bw.Write(Header.dMinX);
			bw.Write(Header.dMaxY);
			bw.Write(Header.dMinY);
			bw.Write(Header.dMaxZ);
			bw.Write(Header.dMinZ);
           
            ArrayList arrExtVLRDataPtrs = new ArrayList();
            // offDataOffset is the running position of the extended data, relative to the start of
            // the tile table.
            uint offDataOffset=0;

            //
            // Start with the Extended VLR fields which must remain in a predictable place.
            //
            uint nOff = (uint)bw.BaseStream.Position;

            // Create all VLRs, write only the tile info (if this is a tile file);

            ArrayList arrVLR = new ArrayList();

            // nOff follows where each VLR starts, beginning right after the 227-byte header and
            // adding 54 header bytes plus the data length for each record.
            LASVLRHdr vlrGeoRef;
            if (Header.EPSGCode != 0)
            {
                vlrGeoRef = createGeoRefVLR((ushort)Header.EPSGCode);
                arrVLR.Add(vlrGeoRef);
                nOff += 54u + vlrGeoRef.usRecordLengthAfterHeader;
            }

            LASVLRHdr vlrTimeStamp = createTimeStampVLR();
            arrVLR.Add(vlrTimeStamp);
            nOff += 54u + vlrTimeStamp.usRecordLengthAfterHeader;
            
            if(null != ti)
            {
                int nExtDataLen;
                int nOffOff2Ptr;
                LASVLRHdr vlrTileInfo = createTileIndexVLR(ti, out nOffOff2Ptr, out nExtDataLen);
                arrVLR.Add(vlrTileInfo);
                extVLRDataPtrs ext = new extVLRDataPtrs();
                // off2off is the absolute file position of the tile table offset inside the tile
                // VLR's data. For example, a header of 227 bytes plus a geo-reference VLR (78
                // bytes) and a timestamp VLR (64 bytes) puts the tile VLR at 369, so the pointer
                // sits at 369+76 = 445.
                ext.off2off = (uint)(nOff + nOffOff2Ptr);
                ext.offValue = offDataOffset;
                arrExtVLRDataPtrs.Add(ext);
                nOff +=  54u + vlrTileInfo.usRecordLengthAfterHeader;

                offDataOffset += (uint)nExtDataLen;
            }

            // Create the return structure VLR array

            if(arrVLR.Count > 0)
            {
                // When arrVLR is empty, m_aVLRs keeps its earlier value; the timestamp record is
                // always added, though, so this branch always runs here.
                m_aVLRs = new LASVLRHdr[arrVLR.Count];
            }

            // Write the VLR records that were constructed (may be zero)
            int nVLR=0;
            foreach(LASVLRHdr vlr in arrVLR)
            {
                // The first two bytes of each VLR are the reserved word, and readVLRInfo skips
                // them without checking the value.
                bw.Write((ushort)0xaabb);
                ach = vlr.strUserID.ToCharArray();
                bw.Write(ach);
                for (i=0; i<16-ach.Length; i++)
                {
                    bw.Write((byte)0);
                }
                bw.Write(vlr.usRecordID);
                bw.Write(vlr.usRecordLengthAfterHeader);

                ach = vlr.strDescription.ToCharArray();
                bw.Write(ach);
                for (i=0; i<32-ach.Length; i++)
                {
                    bw.Write((byte)0);
                }

                if (vlr.usRecordLengthAfterHeader > 0)
                {
                    bw.Write(vlr.abyData);
                }

                // Save the information in our VLR array
                m_aVLRs[nVLR++] = vlr;
            }
			
			// Write Extended VLR header

			bw.Write((ushort)0);    // Reserved

            // Write the Tile Index array - it's all now created and we know where it goes (out row-wise; [y][x])
            if (ti != null)
            {
                for (int j = 0; j < ti.usTileCols * ti.usTileRows; j++)
                {
                    bw.Write(ti.tlo[j].offset);
                    bw.Write(ti.tlo[j].length);
                }
            }

			// Write a zero terminator
			bw.Write((ushort)0xcccd);

            // Continuing the example, the VLRs end at 449, the reserved word takes it to 451, a 2
            // by 2 tile table adds 48 bytes, and the terminator adds 2, so point data starts at
            // 501.
            long offData = bw.BaseStream.Position;

			// Byte 96 is where uiOffsetToData sits: the sum of the signature, reserved, GUID,
			// version, two 32-byte strings, and the date, year and header size fields that come
			// before it.
			bw.BaseStream.Seek(96, SeekOrigin.Begin);
			bw.Write((uint)offData);
			Header.uiOffsetToData = m_lasHeader.uiOffsetToData = (uint)offData;
            //
            // If we wrote the tlob, we wrote it before we knew about the file pointer.
            // Fix it now
            //
            foreach(extVLRDataPtrs ext in arrExtVLRDataPtrs)
            {
                bw.BaseStream.Seek((long)ext.off2off, SeekOrigin.Begin);  
                // nOff is now the end of the last VLR, and the extra 2 skips the reserved word, so
                // in the example the patched value is 0 + 449 + 2 = 451, the start of the tile
                // table.
                bw.Write((uint)(ext.offValue + nOff + 2));
            }

			bw.Close();
			buf.Close();
			fs.Close();

			// The writer is reopened at the data offset just patched, so WritePoints appends right
			// after the terminator.
			m_lasWriter.Open(m_strFilename, Header.uiOffsetToData);

		}

		// You may want to use this if you don't have any VLRs to create
		public void WriteHeader(LASHdr Header)
		{
			// Writes the same header with no tile index, so only the timestamp VLR and the
			// optional geo-reference VLR are produced.
			WriteHeader(Header, null);
		}

		public int WritePoints(LASPointFormat0[] aPts, int nPts)
		{
			// The header's point count grows by the number actually written; this value is kept in
			// memory only and reaches the file through SetStats.
			int nPtsWritten = m_lasWriter.Write(aPts, nPts);
			m_lasHeader.uiNumPointRecords += (uint)nPtsWritten;
			return nPtsWritten;	
		}

		public int WritePoints(LASPointFormat1[] aPts, int nPts)
		{
			int nPtsWritten = m_lasWriter.Write(aPts, nPts);
			m_lasHeader.uiNumPointRecords += (uint)nPtsWritten;
			return nPtsWritten;	
		}

		/// <summary>
		/// Patches the header in place once points are written: the total point count, the five
		/// per-return counts, the max and min bounds, and a fresh timestamp. auiRets needs at least
		/// five entries; the total sums every entry while only the first five are written.
		/// </summary>
		public void SetStats(uint[] auiRets, double dMinX, double dMaxX, double dMinY, double dMaxY, double dMinZ, double dMaxZ)
		{
			// Close file for writing
			m_lasWriter.Close();

            //
            // Find timestamp and position to overwrite
            //
            bool bFound = false;
            // 283 is the first VLR's data start, 227 + 54, plus two bytes for the timestamp's
            // version and reserved bytes; each earlier VLR adds 54 plus its data length. For
            // example, with a geo-reference VLR first, the timestamp is at 283 + 78 = 361.
            int nExtOff = 283;
            int i;
            for(i=0 ; i<m_aVLRs.Length ; i++)
            {
                if((m_aVLRs[i].strUserID == "CALTEVO") && (m_aVLRs[i].usRecordID == 4))
                {
                    bFound = true;
                    break;
                }
                nExtOff += (54 + m_aVLRs[i].usRecordLengthAfterHeader);
            }

            if(!bFound)
            {
                // Files without the timestamp VLR cause an exception here, before the file is
                // opened for writing.
                throw new Exception("Could not find timestamp:" + m_strFilename);
            }
            
			FileStream fs = new FileStream(m_strFilename, FileMode.Open, FileAccess.Write);
			BufferedStream buf = new BufferedStream(fs);
			BinaryWriter bw = new BinaryWriter(buf);

			// Byte 107 is the point record count: 96 for the data offset, plus 4 for that field, 4
			// for the VLR count, 1 for the format and 2 for the record length.
			bw.BaseStream.Seek(107, SeekOrigin.Begin);

			uint uiNumPoints = 0;
			for (i=0; i<auiRets.Length; i++)
			{
				uiNumPoints += auiRets[i];
			}
			bw.Write(uiNumPoints);
			for (i=0; i<5; i++)
			{
				bw.Write(auiRets[i]);
			}
	
			// Skips the six doubles of scale and offset, which are left as WriteHeader wrote them,
			// to reach the bounds.
			bw.BaseStream.Seek(48, SeekOrigin.Current);

			bw.Write(dMaxX);
			bw.Write(dMinX);
			bw.Write(dMaxY);
			bw.Write(dMinY);
			bw.Write(dMaxZ);
			bw.Write(dMinZ);

            // Write the Timestamp VLR
            bw.BaseStream.Seek(nExtOff, SeekOrigin.Begin);
            bw.Write(DateTime.UtcNow.ToFileTimeUtc());
                
			// Close file
			bw.Close();
			fs.Close();
		}

		/// <summary>
		/// Exports the coordinate system built by GetMOCS to the given path and returns false when
		/// none could be built or it is neither projected nor geographic.
		/// </summary>
		public bool GeneratePRJFromMOCS(string strPRJFilename)
		{
			object moCoordSys = GetMOCS();
			if(null == moCoordSys)
			{
				return false;
			}

			if(moCoordSys is ProjCoordSys)
			{
				((ProjCoordSys)moCoordSys).Export(strPRJFilename);
			} 
			else if(moCoordSys is GeoCoordSys)
			{
				((GeoCoordSys)moCoordSys).Export(strPRJFilename);
			} 
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Collects the GeoTIFF key directory, double parameter and ASCII parameter records by
		/// record ID alone, then uses the projected CS key, the geographic type key and the linear
		/// units key. A projected CS takes priority over a geographic one; null is returned when
		/// neither key is set and whenever an exception is thrown.
		/// </summary>
		public object GetMOCS()
		{
			try
			{
				object moCoordSys = null;

                if (this.HeaderVLRs == null) return null;

				//
				// Load the CS representations from the LAS
				//
				double[] adVals = null;
				char[] achASCIIChars = null;
				sGeoKeys geoKeys = new sGeoKeys();
				byte[] abyGeoKeys = null;				
				foreach(LASVLRHdr vlrHdr in this.HeaderVLRs)
				{
					// The reader is limited to the declared record length, so trailing bytes in
					// abyData are ignored.
					BinaryReader br = new BinaryReader(new MemoryStream(vlrHdr.abyData, 0, (int)(vlrHdr.usRecordLengthAfterHeader)));
					switch(vlrHdr.usRecordID)
					{
						case 34735: // GeoKeyDirectoryTag     (0x87af)
							abyGeoKeys = vlrHdr.abyData;
							geoKeys.wKeyDirectoryVersion = br.ReadUInt16();
							geoKeys.wKeyRevision = br.ReadUInt16();
							geoKeys.wMinorRevision = br.ReadUInt16();
							geoKeys.wNumberOfKeys = br.ReadUInt16();
							geoKeys.aKeys = new sGeoKeys.sKeyEntry[geoKeys.wNumberOfKeys];
							for(int i=0 ; i<geoKeys.aKeys.Length ; i++)
							{
								geoKeys.aKeys[i].wKeyID = br.ReadUInt16();
								geoKeys.aKeys[i].wTIFFTagLocation = br.ReadUInt16();
								geoKeys.aKeys[i].wCount = br.ReadUInt16();
								geoKeys.aKeys[i].wValue_Offset = br.ReadUInt16();
							}
							break;
						
						case 34736: // GeoDoubleParamsTag     (0x87b0)
							int nCountDoubles = (int)vlrHdr.usRecordLengthAfterHeader / 8;
							adVals = new double[nCountDoubles];
							for(int i=0 ; i<adVals.Length ; i++)
							{
								adVals[i] = br.ReadDouble();
							}
							break;
						
						case 34737: // GeoAsciiParamsTag      (0x87b1)
							int nCountChars = (int)vlrHdr.usRecordLengthAfterHeader;
							achASCIIChars = new char[nCountChars];
							for(int i=0 ; i<achASCIIChars.Length ; i++)
							{
								achASCIIChars[i] = (char)br.ReadByte();
							}
							break;
					}
					br.Close();
				}

                // The key count is tested first, so the || stops there when no key directory was
                // found and abyGeoKeys is still null.
                if((geoKeys.wNumberOfKeys == 0) || (abyGeoKeys.Length == 0))
                {
                    return moCoordSys;
                }

				//
				// Tally all the interesting key values GeographicTypeGeoKey
				//
				ushort wIntProjectedCoordSysGeoKey = 0;
				ushort wIntGeographicCoordSysGeoKey = 0;
				ushort wIntProjLinearUnitsGeoKey = 0;
				// Only the value field of each key is used, so keys whose values are stored in the
				// double or ASCII records are not resolved here.
				foreach(sGeoKeys.sKeyEntry ke in geoKeys.aKeys)
				{
					switch (ke.wKeyID)
					{
						case (ushort)GeoKeyType.GeographicTypeGeoKey: // Value : EPSG_CS_PROJ_GCS
							wIntGeographicCoordSysGeoKey = ke.wValue_Offset;
							break;
						
						case (ushort)GeoKeyType.ProjectedCSTypeGeoKey:
							wIntProjectedCoordSysGeoKey = ke.wValue_Offset;
							break;
						
						case (ushort)GeoKeyType.ProjLinearUnitsGeoKey:
							wIntProjLinearUnitsGeoKey = ke.wValue_Offset;
							break;
                        default:
                            break;
					}
				}


				//
				// Create the appropriate object
				//
                if (wIntProjectedCoordSysGeoKey != 0)
				{

					ProjCoordSys projcs = new ProjCoordSys();
                    projcs.Type = (ProjectedCoordSysConstants)wIntProjectedCoordSysGeoKey;

                    //
                    // Convert the false offsets to the projection's linear units
                    //
                    if (wIntProjLinearUnitsGeoKey != 0)
                    {
                        // The false offsets are read in the projection's default unit before the
                        // unit is replaced, so they can be rescaled.
                        double easting = projcs.GetParameter(ParameterTypeConstants.moFalseEasting);
                        double northing = projcs.GetParameter(ParameterTypeConstants.moFalseNorthing);
                        Unit u = new Unit();
                        u.Type = (UnitConstants)wIntProjLinearUnitsGeoKey;
                        // fac is the old unit's factor divided by the new one's; for example, old
                        // factor 1 and new factor 0.3048 give about 3.2808, so a false easting of
                        // 500000 becomes about 1640419.9.
                        double fac = projcs.Unit.factor / u.factor;
                        projcs.Unit = u;
                        projcs.LinearUnits = u.Name;
                        projcs.SetParameter(ParameterTypeConstants.moFalseEasting, easting * fac);
                        projcs.SetParameter(ParameterTypeConstants.moFalseNorthing, northing * fac);
                    }

                    // The name comes from the PCSType enum, or "Type_" plus the number when the
                    // code is not defined there, with a suffix naming the linear unit.
                    PCSType eVal = (PCSType)((short)wIntProjectedCoordSysGeoKey);
                    string strPCSName = Enum.GetName(typeof (PCSType), eVal);
                    if (strPCSName == null)
                    {
                        strPCSName = "Type_" + eVal.ToString();
                    }

                    if (wIntProjLinearUnitsGeoKey != 0)
                    {
                        if (projcs.Unit.Type == UnitConstants.moSurveyFeet)
                        {
                            strPCSName += "_SF";
                        }
                        else if (projcs.Unit.Type == UnitConstants.moFeet)
                        {
                            strPCSName += "_FT";
                        }
                        else if (projcs.Unit.Type == UnitConstants.moMeter)
                        {
                            strPCSName += "_m";
                        }
                        else
                        {
                            strPCSName += "_" + projcs.Unit.Type.ToString();
                        }
                    }
                
                    // The composed name is assigned only when a linear units key was present, so
                    // otherwise the projection keeps its default name.
                    if (wIntProjLinearUnitsGeoKey != 0)
                    {
                        projcs.Name = strPCSName;
                    }

					moCoordSys = projcs;
                } 
                else if(wIntGeographicCoordSysGeoKey != 0)
                {
					GeoCoordSys gcs = new GeoCoordSys();
					gcs.Type = (GeographicCoordSysConstants)wIntGeographicCoordSysGeoKey;

                    // An unknown geographic type yields null rather than an object of unknown
                    // type.
                    if(gcs.Type == GeographicCoordSysConstants.moUnknownGCSType)
                    {
						moCoordSys = null;
                    }
                    else
                    {
                        moCoordSys = gcs;
                    }
                } 
                else
                {
					//
					// Provide a reliable way for us to return null
					//
					return null;
                }

				return moCoordSys;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Builds the 10-byte timestamp record: a version byte of 1, a reserved byte, and the
		/// current UTC time as a FILETIME. SetStats and updateTimeStampVLR later overwrite just
		/// those last 8 bytes.
		/// </summary>
		public static LASVLRHdr createTimeStampVLR()
		{
            LASVLRHdr lasvlr = new LASVLRHdr();
			lasvlr.strUserID = "CALTEVO";
			lasvlr.usRecordID = 4;
			lasvlr.usRecordLengthAfterHeader = 10;
			lasvlr.strDescription = "CALTEVO Timestamp";
			lasvlr.abyData = new byte[lasvlr.usRecordLengthAfterHeader]; 

			BinaryWriter bd = new BinaryWriter(new MemoryStream(lasvlr.abyData));
			bd.Write((byte)1);
			bd.Write((byte)0);
			bd.Write(DateTime.UtcNow.ToFileTimeUtc());
			bd.Close();

            return lasvlr;
        }

        /// <summary>
        /// Closes the reader and writer, then overwrites the timestamp in place at the offset
        /// computed the same way as in SetStats. It returns false, without touching the file, when
        /// there are no VLRs or no timestamp record.
        /// </summary>
        public bool updateTimeStampVLR()
        {
            bool bSuccess = false;

            if(null != m_lasWriter)
            {
                m_lasWriter.Close();
            }
            if(null != m_lasReader)
            {
                m_lasReader.Close();
            }

            if(0 == Header.uiNumVLRs)
            {
                return bSuccess;
            }
		
            //
            // Find timestamp and position to overwrite
            //
            bool bFound = false;
            // Same offset rule as SetStats: 283 plus 54 and the data length of each VLR before the
            // timestamp.
            int nExtOff = 283;
            int i;
            for(i=0 ; i<m_aVLRs.Length ; i++)
            {
                if((m_aVLRs[i].strUserID == "CALTEVO") && (m_aVLRs[i].usRecordID == 4))
                {
                    bFound = true;
                    break;
                }
                nExtOff += (54 + m_aVLRs[i].usRecordLengthAfterHeader);
            }

            if(!bFound)
            {
                return bSuccess;
            }
            
			FileStream fs = new FileStream(m_strFilename, FileMode.Open, FileAccess.Write);
			BufferedStream buf = new BufferedStream(fs);
			BinaryWriter bw = new BinaryWriter(buf);

            // Seek over to timestamp & overwrite it
            bw.BaseStream.Seek(nExtOff, SeekOrigin.Begin);
            bw.Write(DateTime.UtcNow.ToFileTimeUtc());
	
            bw.Close();
			fs.Close();
            return true;
        }

		/// <summary>
		/// Builds a 24-byte GeoTIFF key directory: four header words, then two keys of four words
		/// each. The first key's value is 1 when the code is a defined PCSType and 2 otherwise, and
		/// the second key carries the EPSG code.
		/// </summary>
		public static LASVLRHdr createGeoRefVLR(ushort usEPSGCode)
		{
			LASVLRHdr lasvlr = new LASVLRHdr();
			lasvlr.strUserID = "LASF_Projection";
			lasvlr.usRecordID = 34735;
			lasvlr.usRecordLengthAfterHeader = 24;
			lasvlr.strDescription = "GeoTiff Projection Keys";

            sGeoKeys tiff_key_struct = new sGeoKeys();
            tiff_key_struct.wKeyDirectoryVersion = 1;
            tiff_key_struct.wKeyRevision = 1;
            tiff_key_struct.wMinorRevision = 0;
            tiff_key_struct.wNumberOfKeys = 2;
            // The array has room for three entries, but only the first two are written, matching
            // wNumberOfKeys.
            tiff_key_struct.aKeys = new sGeoKeys.sKeyEntry[3];

            tiff_key_struct.aKeys[0].wKeyID = 0x0400;
            tiff_key_struct.aKeys[0].wTIFFTagLocation = 0;
            tiff_key_struct.aKeys[0].wCount = 1;
            // The code is cast to short for the enum check, so values above 32767 become negative
            // and are treated as undefined.
            if (Enum.IsDefined(typeof (PCSType), (short)usEPSGCode))
            {
                tiff_key_struct.aKeys[0].wValue_Offset = 0x0001;
                tiff_key_struct.aKeys[1].wKeyID = 0x0c00;
            }
            else
            {
                tiff_key_struct.aKeys[0].wValue_Offset = 0x0002;
                tiff_key_struct.aKeys[1].wKeyID = 0x0800;
            }
            tiff_key_struct.aKeys[1].wTIFFTagLocation = 0;
            tiff_key_struct.aKeys[1].wCount = 1;
            tiff_key_struct.aKeys[1].wValue_Offset = usEPSGCode;

            //
            // Now write them all, in order
            //
            MemoryStream ms = new MemoryStream(24);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(tiff_key_struct.wKeyDirectoryVersion);
            bw.Write(tiff_key_struct.wKeyRevision);
            bw.Write(tiff_key_struct.wMinorRevision);
            bw.Write(tiff_key_struct.wNumberOfKeys);
			for (int i=0 ; i<2 ; i++)
			{
				bw.Write(tiff_key_struct.aKeys[i].wKeyID);
				bw.Write(tiff_key_struct.aKeys[i].wTIFFTagLocation);
				bw.Write(tiff_key_struct.aKeys[i].wCount);
				bw.Write(tiff_key_struct.aKeys[i].wValue_Offset);
			}

            lasvlr.abyData = ms.ToArray();

            return lasvlr;
		}

        /// <summary>
        /// Writes the 26-byte tile VLR data: two bytes of version and reserved, two uint sizes, two
        /// int origins, two ushort counts, and a uint placeholder for the table offset that
        /// WriteHeader patches later.
        /// </summary>
        private LASVLRHdr createTileIndexVLR(LASTileInfo ti, out int nOff2Off, out int nExtVLRDataLen)
        {
            LASVLRHdr lasvlr = new LASVLRHdr();
            lasvlr.strUserID = "CALTEVO";
            lasvlr.usRecordID = 1;
            lasvlr.usRecordLengthAfterHeader = 26;
            lasvlr.strDescription = "CALTEVO Tile Index";
            lasvlr.abyData = new byte[lasvlr.usRecordLengthAfterHeader]; 

            BinaryWriter bd = new BinaryWriter(new MemoryStream(lasvlr.abyData));
            bd.Write((byte)1);
            bd.Write((byte)0);
			bd.Write(ti.uiTileSizeX);
			bd.Write(ti.uiTileSizeY);
			bd.Write(ti.iGridOriginX);
			bd.Write(ti.iGridOriginY);
			bd.Write(ti.usTileCols);
			bd.Write(ti.usTileRows);
            bd.Write((uint)0);  // Write the beginning of our extended tile records VLR at this point
            bd.Close();

            // 76 is the placeholder's distance from the start of the VLR: the 54-byte VLR header
            // plus the 22 bytes written before the placeholder.
            nOff2Off = 76;
            // The table size is 12 bytes per tile, for example 2 by 3 tiles give 72 bytes.
            nExtVLRDataLen = ti.usTileRows * ti.usTileCols * (8 /*tlo.offset*/ + 4 /*tlo.length */);

            return lasvlr;        
        }

	    /// <summary>
	    /// Converts the normalized spacing to X units with the X scale; for example, 150 raw units
	    /// at a scale of 0.01 give 1.5.
	    /// </summary>
	    public double CalcSimplePtSpacing()
		{
			uint ui = CalcSimpleNormalizedPtSpacing();
			return (m_lasHeader.dXScale * ui);
		}

		/// <summary>
		/// Samples 31 places spaced evenly through the file, at point (i+1)*N/32, and reads 10
		/// points at each. It takes the distance in raw integer XY between a first return and the
		/// next first return at a different spot, then returns the median of the nonzero distances.
		/// The reader is left at point 0.
		/// </summary>
		public uint CalcSimpleNormalizedPtSpacing()
		{
			uint[] auiSpacing = new uint[31];
			
			// The integer division rounds the step down; for example, 1000 points give a step of
			// 31, so the samples start at points 31, 62 and so on.
			uint uiSpacing = m_lasHeader.uiNumPointRecords/32;

			LASPointFormat0[] aPF0 = null;
			LASPointFormat1[] aPF1 = null;

			Seek(0, SeekOrigin.Begin);	// Position reader

			int nOff1=0;
			int nOff2=1;

			//
			// For each segment, calculate ending pt - beginning pt (2D) stored in uiSpacing[]
			// Calculate in normalized XU format in uiSpacing[]
			//

			if(0 == m_lasHeader.byPointDataFormatID)
			{
				aPF0 = new LASPointFormat0[10];

				for (int i=0; i<31; i++)
				{
					nOff1 = 0;
					ReadPoints((uint)((i+1)*uiSpacing), aPF0, aPF0.Length);

					// Searches indices 0 to 8 for a first return; the bound keeps a following
					// point inside the 10-entry buffer.
					for (; (aPF0[nOff1].ReturnNumber != 1) && (nOff1<8); nOff1++)
					{
						// Get the 1 return point
					}
					nOff2=nOff1+1;
					// nOff2 stops at the first later first return with a different XY, or at index
					// 9.
					for ( ; 
						((aPF0[nOff1].X == aPF0[nOff2].X) && (aPF0[nOff1].Y == aPF0[nOff2].Y) || (aPF0[nOff2].ReturnNumber != 1)) && (nOff2<9); nOff2++ )
					{
						// Keep going if they're at the same XY or not a 1 return
					}

					double dX = (double)aPF0[nOff1].X - (double)aPF0[nOff2].X;
					double dY = (double)aPF0[nOff1].Y - (double)aPF0[nOff2].Y;
					// The distance is rounded to the nearest whole raw unit, so points closer than
					// half a unit count as zero.
					auiSpacing[i] = (uint)(Math.Sqrt(dX*dX + dY*dY) + 0.5);
				}
			}
			else
			{
				aPF1 = new LASPointFormat1[10];
				for (int i=0; i<31; i++)
				{
					nOff1 = 0;
					ReadPoints((uint)((i+1)*uiSpacing), aPF1, aPF1.Length);

					for (; (aPF1[nOff1].ReturnNumber != 1) && (nOff1<8); nOff1++)
					{
						// Get the 1 return point
					}
					nOff2=nOff1+1;
					for ( ; 
						((aPF1[nOff1].X == aPF1[nOff2].X) && (aPF1[nOff1].Y == aPF1[nOff2].Y) || (aPF1[nOff2].ReturnNumber != 1)) && (nOff2<9); nOff2++ )
					{
						// Keep going if they're at the same XY or not a 1 return
					}

					double dX = (double)aPF1[nOff1].X - (double)aPF1[nOff2].X;
					double dY = (double)aPF1[nOff1].Y - (double)aPF1[nOff2].Y;
					auiSpacing[i] = (uint)(Math.Sqrt(dX*dX + dY*dY) + 0.5);
				}
			}
			// After sorting, any zero distances come first, and nMed counts them, up to 30.
			Array.Sort(auiSpacing);
			int nMed = 0;
			while((auiSpacing[nMed] == 0) && (nMed<30))
			{
				nMed++;
			}
			// Picks the middle of the nonzero entries: with no zeros, n is 15 and index 15 is the
			// median of all 31; with 10 zeros, n is 10 and index 20 is the middle of indices 10 to
			// 30.
			int n = (30-nMed)/2;
			Seek(0, SeekOrigin.Begin);	// Position reader
			return auiSpacing[30-n];
		}

        /// <summary>
        /// Lists the tiles overlapping a rectangle from (xs, ys) to (xe, ye), where ys is the top
        /// and ye the bottom, because rows count downward from the grid origin. For each tile it
        /// returns the column, the row, the row-major index into the tile table, and whether the
        /// rectangle covers that tile only in part. All outputs stay null when there is no tile
        /// info or no overlap.
        /// </summary>
        public void GetIntersectingTileInfo(int xs, int ys, int xe, int ye, out int[] col, out int[] row, out int[] ndxLenOff, out bool[] bPartial)
        {
            col = row = ndxLenOff = null;
            bPartial = null;

            if(null == m_tileInfo)
            {
                return;
            }

            int gox = m_tileInfo.iGridOriginX;
            int goy = m_tileInfo.iGridOriginY;
            int txs = (int)m_tileInfo.uiTileSizeX;
            int tys = (int)m_tileInfo.uiTileSizeY;
            int ncols = m_tileInfo.usTileCols;
            int nrows = m_tileInfo.usTileRows;
            // The grid extends right from the origin in X and down from it in Y, so yte is the
            // bottom edge.
            int xte = gox + (ncols * txs);
            int yte = goy - (nrows * tys);

            //
            // Usually the testing would be <=, for >= but, then if we test for exact boundaries in the tile's xtents
            // we can get empty tiles (which we don't want to certify). This is inconsistent with our visualized tiles
            // but, we went to MapObjects for visualization and got it out of sync with this method and no emaphasis was
            // placed on fixing it at the time. So we have fixed it.
            //
            if((gox > xe) || (xte < xs))
            {
                // Rectangles entirely outside the grid in X or Y return with null outputs.
                return;
            }
            if((goy < ye) || (yte > ys))
            {
                return;
            }

            // Coordinates are made relative to the origin; row offsets come out negative inside
            // the grid because Y decreases downward.
            int crs = xs - gox;
            int rrs = ys - goy;
            int cre = xe - (gox);
            int rre = ye - (goy);

            bool bPartialRowStart = false;
            bool bPartialRowEnd = false;
            bool bPartialColStart = false;
            bool bPartialColEnd = false;
            
            // For example, with origin (1000, 5000), 100-unit tiles and xs = 1150, crs is 150, so
            // the start column is 1 and, since 150 is not a multiple of 100, it is partial.
            int tc_s = (int)(Math.Round(Math.Floor((double)(crs/txs))));
            if((crs%txs) != 0)
            {
                bPartialColStart = true;
            }
        
            // Negating gives a positive row number; ys = 4850 gives rrs = -150 and start row 1,
            // partial because -150 % 100 is -50.
            int tr_s = (-rrs/tys);
            if((rrs%tys) != 0)
            {
                bPartialRowStart = true;
            }
            
            int tc_e = (int)(Math.Round(Math.Floor((double)(cre/txs))));
            if(((cre+1)%txs) != 0)
            {
                bPartialColEnd = true;
            }
    
            int tr_e = (-rre/tys);
            if(((rre-1)%tys) != 0)
            {
                bPartialRowEnd = true;
            }

            // Indices outside the grid are clamped to its edges, and clamped edges are not marked
            // partial, since the rectangle reaches past them.
            if(tc_s < 0)
            {
                tc_s = 0;
                bPartialColStart = false;
            }
            if(tc_e > (ncols-1))
            {
                tc_e = ncols-1;
                bPartialColEnd = false;
            }

            if(tr_s < 0)
            {
                tr_s = 0;
                bPartialRowStart = false;
            }
            if(tr_e > (nrows-1))
            {
                tr_e = nrows-1;
                bPartialRowEnd = false;
            }

            // Continuing the example with xe = 1349 and ye = 4651, columns and rows 1 to 3 give 9
            // entries, and the edge tiles are flagged partial.
            int numRec = (tc_e-tc_s+1)*(tr_e-tr_s+1);
            col = new int[numRec];
            row = new int[numRec];
            ndxLenOff = new int[numRec];
            bPartial = new bool[numRec];
            for(int i=0 ; i<numRec ; i++)
            {
                bPartial[i] = false;
            }

            int k=0;
            for(int r=tr_s ; r<=tr_e ; r++)
            {
                for(int c=tc_s ; c<=tc_e ; c++)
                {
                    col[k] = c;
                    row[k] = r;
                    // The table is stored row by row, so column 1 of row 1 in a 10-column grid is
                    // entry 11.
                    ndxLenOff[k] = (c) + ((r)*ncols);
                    if( ((c==tc_s) && (bPartialColStart)) ||
                        ((c==tc_e) && (bPartialColEnd)) ||
                        ((r==tr_s) && (bPartialRowStart)) ||
                        ((r==tr_e) && (bPartialRowEnd))     )
                    {
                        bPartial[k] = true;
                    } 
                    else
                    {
                        bPartial[k] = false;
                    }
                    k++;
                }
            }
            return;
        }

        /// <summary>
        /// Exposes the writer created by OpenWrite and reopened by WriteHeader; it is null before
        /// OpenWrite.
        /// </summary>
        public LASPointWriter PointWriter
        {
            get
            {
                return m_lasWriter;
            }
        }

        /// <summary>
        /// Records a pointer that WriteHeader patches: off2off is the absolute position of a uint
        /// in the file, and offValue is the target's position relative to the start of the tile
        /// table.
        /// </summary>
        public struct extVLRDataPtrs
        {
            public uint off2off;
            public uint offValue;
        }

	}
}
