/*
 * InputPoint stores an x, y pair as two back-to-back doubles in 16 bytes; eDataType numbers five
 * element types 0 to 4.
 */
using System.Runtime.InteropServices;

namespace CALTEVO.iDEMSLib.TriLibg
{
  [StructLayout(LayoutKind.Explicit, Pack = 1)]
  public struct InputPoint
  {
    [FieldOffset(0)]
    public double x;
    [FieldOffset(8)]
    public double y;
  }

  public enum eDataType : int
  {
    DTUCHAR = 0,
    DTUSHORT = 1,
    DTINT32 = 2,
    DTDOUBLE = 3,
    DTFLOAT = 4
  }
}
