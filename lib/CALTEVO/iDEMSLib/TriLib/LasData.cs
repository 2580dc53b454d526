/*
 * Fixed byte layouts for point records: LasData packs z, i, cls and id into 8 bytes with no gaps,
 * and LasPtData packs coordinates, intensity, id, four color bytes and class into 32 bytes.
 */
using System.Runtime.InteropServices;

namespace CALTEVO.iDEMSLib.TriLib
{
  [StructLayout(LayoutKind.Explicit, Pack = 1)]
  public struct LasData
  {
    [FieldOffset(0)]
    public int z;
    [FieldOffset(4)]
    public byte i;
    [FieldOffset(5)]
    public byte cls;
    [FieldOffset(6)]
    public ushort id;
  }

  [StructLayout(LayoutKind.Explicit, Pack = 1)]
  public struct LasPtData
  {
    [FieldOffset(0)]
    public double x;
    [FieldOffset(8)]
    public double y;
    /// <summary>
    /// z stays an int here as in LasData, while i widens to a ushort at offset 20.
    /// </summary>
    [FieldOffset(16)]
    public int z;
    [FieldOffset(20)]
    public ushort i;
    [FieldOffset(22)]
    public ushort id;
    [FieldOffset(24)]
    public byte red;
    [FieldOffset(25)]
    public byte grn;
    [FieldOffset(26)]
    public byte blu;
    [FieldOffset(27)]
    public byte nir;
    [FieldOffset(28)]
    public byte cls;
    [FieldOffset(29)]
    public byte reserved2;
    [FieldOffset(30)]
    public ushort reserved3;
  }
}
