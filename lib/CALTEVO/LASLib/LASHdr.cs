/*
 * Holds a LAS file header as plain public fields, plus two properties that convert or check
 * values. GUID splits a System.Guid into the four stored parts and rebuilds it from them, so those
 * parts must be set before it is read. EPSGCode keeps a code only if the PCSType or GeographicType
 * enum defines it.
 */
using System;
using CALTEVO.GeoTiffLib;
namespace CALTEVO.LASLib
{
  public struct LASHdr
  {
    //--------------------------
    // Public Data

    public string strFileSignature;
    public uint uiReserved;
    public uint uiGUID1;           // 	unsigned long
    public ushort usGUID2;           //      	unsigned short
    public ushort usGUID3;         // 	unsigned short
    /// <summary>
    /// Must hold at least 8 bytes before GUID is read, since the getter indexes bytes 0 through 7.
    /// </summary>
    public byte[] abyGUID4;      //	8 * unsigned char
    public byte byVersionMajor;
    public byte byVersionMinor;
    public string strSystemID;
    public string strAuthoringSw;
    public ushort usFlightJulianDate;
    public ushort usYear;
    public ushort usHeaderSize;
    public uint uiOffsetToData;
    public uint uiNumVLRs;
    public byte byPointDataFormatID;
    public ushort usPointDataRecordLen;
    public uint uiNumPointRecords;
    public uint[] auiNumPointsByReturn;
    public double dXScale;
    public double dYScale;
    public double dZScale;
    public double dXOffset;
    public double dYOffset;
    public double dZOffset;
    public double dMaxX;
    public double dMinX;
    public double dMaxY;
    public double dMinY;
    public double dMaxZ;
    public double dMinZ;

    public double dXRecipScale;
    public double dYRecipScale;
    public double dZRecipScale;

    short m_EPSGCode;

    //---------------------------
    // Public Methods

    public Guid GUID
    {
      get
      {
        // Each part is written as zero-padded lowercase hex in the 8-4-4-4-12 grouping. The first
        // two bytes of abyGUID4 form the fourth group and the other six form the last.
        string strGuid = this.uiGUID1.ToString("x8") + "-";
        strGuid += usGUID2.ToString("x4") + "-";
        strGuid += usGUID3.ToString("x4") + "-";
        strGuid += abyGUID4[0].ToString("x2");
        strGuid += abyGUID4[1].ToString("x2") + "-";
        for(int i = 2; i < 8; ++i)
        {
          strGuid += abyGUID4[i].ToString("x2");
        }

        return new Guid(strGuid);
      }
      set
      {
        // ToByteArray stores the first three fields little-endian, and BinaryReader reads
        // little-endian. These reads therefore recover the values the getter formats, so the
        // property round-trips.
        System.IO.BinaryReader sr = new System.IO.BinaryReader(new System.IO.MemoryStream(value.ToByteArray()));
        this.uiGUID1 = sr.ReadUInt32();
        this.usGUID2 = sr.ReadUInt16();
        this.usGUID3 = sr.ReadUInt16();
        this.abyGUID4 = sr.ReadBytes(8);
        sr.Close();
      }
    }
    public short EPSGCode
    {
      get { return this.m_EPSGCode; }
      set
      {
        if (Enum.IsDefined(typeof(PCSType), value) || Enum.IsDefined(typeof(GeographicType), value))
        {
          m_EPSGCode = value;
        }
        else
        {
          // Unknown codes are not rejected but stored as 0, so callers read back 0 after setting
          // one.
          m_EPSGCode = 0;
        }
      }
    }
  }
}
