/*
 * Mirrors LAS point data record formats 0 and 1 byte for byte with explicit field offsets, so a
 * record's raw bytes can be viewed as one of these structs. Format 1 repeats the format 0 layout
 * and appends an 8-byte GPS time. One byte packs the return and scan bits, and the getter
 * properties pull them out with masks and shifts.
 */
using System.Runtime.InteropServices;
using CALTEVO.iDEMSLib;

namespace CALTEVO.LASLib
{
  #region LASPointFormat0
  [StructLayout(LayoutKind.Explicit, Pack = 1)]
  public struct LASPointFormat0
  {
    [FieldOffset(0 * sizeof(int))]
    public int X;
    [FieldOffset(1 * sizeof(int))]
    public int Y;
    [FieldOffset(2 * sizeof(int))]
    public int Z;
    [FieldOffset(3 * sizeof(int))]
    public ushort I;

    // all these bits are contained in one byte
    [FieldOffset(14)]
    public byte RetDirEdgeInfo;

    // add some getters


    public byte ReturnNumber { get { return (byte)(RetDirEdgeInfo & (byte)0x07); } }
    /// <summary>
    /// Bits 0-2 give the return number and bits 3-5 the number of returns. For 0x52 both come out
    /// as 2, and because bit 6 is set, ScanDirection is 1.
    /// </summary>
    public byte NumberOfReturns { get { return (byte)((RetDirEdgeInfo >> 3) & (byte)0x07); } }

    public byte ScanDirection { get { return (byte)((RetDirEdgeInfo & 0x40) == 0x40 ? 1 : 0); } }
    public bool EdgeOfFlightLine { get { return (RetDirEdgeInfo & 0x80) == 0x80; } }

    [FieldOffset(15)]
    public byte Classification;
    [FieldOffset(16)]
    public byte ScanAngleRank;
    [FieldOffset(17)]
    public byte FileMarker;
    [FieldOffset(18)]
    public ushort UserBitField;
  }
  #endregion

  #region LASPointFormat1
  [StructLayout(LayoutKind.Explicit, Pack = 1)]
  public struct LASPointFormat1
  {
    [FieldOffset(0 * sizeof(int))]
    public int X;
    [FieldOffset(1 * sizeof(int))]
    public int Y;
    [FieldOffset(2 * sizeof(int))]
    public int Z;
    [FieldOffset(3 * sizeof(int))]
    public ushort I;

    // all these bits are contained in one byte
    [FieldOffset(14)]
    public byte RetDirEdgeInfo;

    // add some getters

    public byte ReturnNumber { get { return (byte)(RetDirEdgeInfo & (byte)0x07); } }
    public byte NumberOfReturns { get { return (byte)((RetDirEdgeInfo >> 3) & (byte)0x07); } }

    public byte ScanDirection { get { return (byte)((RetDirEdgeInfo & 0x40) == 0x40 ? 1 : 0); } }
    public bool EdgeOfFlightLine { get { return (RetDirEdgeInfo & 0x80) == 0x80; } }

    [FieldOffset(15)]
    public byte Classification;
    [FieldOffset(16)]
    public byte ScanAngleRank;
    [FieldOffset(17)]
    public byte FileMarker;
    [FieldOffset(18)]
    public ushort UserBitField;
    /// <summary>
    /// Starts right after the 2-byte UserBitField at offset 18, so a format 1 record ends at byte
    /// 28 where format 0 ends at 20.
    /// </summary>
    [FieldOffset(20)]
    public double GPSTime;
  };
  #endregion

}
