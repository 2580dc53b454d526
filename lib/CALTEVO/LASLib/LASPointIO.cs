/*
 * Reads and writes LAS point records through Win32 file handles, moving raw bytes straight between
 * the file and arrays of point structs. LASPointReader.Open seeks to the start of the point data.
 * Read copies blocks of points and tracks the next point so that reads stop at the point count
 * given to Open. Seek moves by whole records, from the point data start or from the current point.
 * LASPointWriter writes into a file that must already exist, and in both classes each Win32
 * failure becomes an exception naming the file. LASTileInfo only holds tile-grid values as public
 * fields.
 */
using System;
using CALTEVO.iDEMSLib;

namespace CALTEVO.LASLib
{
  #region LASTileInfo

  public class LASTileInfo
  {
    public uint uiTileSizeX;
    public uint uiTileSizeY;

    public int iGridOriginX;
    public int iGridOriginY;

    public ushort usTileCols;
    public ushort usTileRows;

    /// <summary>
    /// Each entry pairs a 32-bit length with a 64-bit offset, so offsets can go past 4 GB while
    /// lengths cannot.
    /// </summary>
    public TileLengthOffset[] tlo;

    public class TileLengthOffset
    {
      public uint length;
      public Int64 offset;
    }
  }
  #endregion

  #region LAS Point Reader
  public class LASPointReader
  {
    private IntPtr m_handle;

    /// <summary>
    /// Byte position of the first point; Seek from Begin adds it, so point offsets count from here
    /// rather than from the file start.
    /// </summary>
    private uint m_uiOffsetToPointsInBytes;
    private int m_iPointFormat;
    private string m_strFilename;
    private uint m_uiNumPoints = uint.MaxValue;   // points in the file
    private uint m_uiNextPoint;                   // point the file pointer is at
    private int m_nRecordLen;                     // bytes a point record takes in the file (0: those of the point format)

    /// <summary>
    /// Opens the points of a LAS file whose header gives their number and record length: reads stop at the last point
    /// and step over the bytes a record has beyond those of its point format.
    /// </summary>
    public bool Open(string FileName, uint OffsetToPoints, int iPtFormat, uint uiNumPoints, ushort usRecordLen)
    {
      m_uiNumPoints = uiNumPoints;
      m_nRecordLen = usRecordLen;
      return Open(FileName, OffsetToPoints, iPtFormat);
    }

    /// <summary>
    /// Opens the file read-only while still letting others read it, and puts the file pointer at
    /// OffsetToPoints. It leaves m_uiNumPoints and m_nRecordLen as they are. Without the other
    /// overload, reads therefore have no point limit and use the struct size per record. After it,
    /// the earlier call's limit and record length stay in force.
    /// </summary>
    public bool Open(string FileName, uint OffsetToPoints, int iPtFormat)
    {
      m_strFilename = FileName;
      m_iPointFormat = iPtFormat;
      m_uiOffsetToPointsInBytes = OffsetToPoints;
      m_uiNextPoint = 0;

      m_handle = Win32Import.CreateFile(FileName,
                                        Win32Import.GENERIC_READ,
                                        Win32Import.FILE_SHARE_READ,
                                        0,
                                        Win32Import.OPEN_EXISTING,
                                        0,
                                        0);
      if (m_handle.ToInt32() == Win32Import.INVALID_HANDLE_VALUE)
      {
        try
        {
          // OR-ing the Win32 error code into 0x80070000 builds the Win32-facility HRESULT, which
          // ThrowExceptionForHR turns into the matching exception; that exception is then wrapped
          // with the file name.
          System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
            unchecked((int)0x80070000));
        }
        catch (Exception ex) { throw new Exception("Attempting to open file for read: " + FileName, ex); }
      }
      // A failed seek to the point data returns false rather than throwing, and the handle stays
      // open.
      return Win32Import.SetFilePointerEx(m_handle, (Int64)OffsetToPoints, IntPtr.Zero, Win32Import.FILE_BEGIN);
    }

    /// <summary>
    /// Fills apts with up to nPts format 0 points from the current position, returns how many whole
    /// points arrived and advances the point counter by that many. apts must hold at least that
    /// many points, because the bytes go straight into the pinned array.
    /// </summary>
    public unsafe int Read(LASPointFormat0[] apts, int nPts)
    {
      int retVal = 0;
      int numRead = 0;
      nPts = PointsLeft(nPts);
      fixed (LASPointFormat0* p = apts)
      {
        byte* pb = (byte*)p;
        // Records longer than the struct carry extra bytes, so they go through a byte buffer and
        // are trimmed.
        if (m_nRecordLen > sizeof(LASPointFormat0))
        {
          return ReadRecords(pb, nPts, sizeof(LASPointFormat0));
        }
        // Large requests are split into reads of at most 32768 points; for 70000 points the chunks
        // are 32768, 32768 and 4464, after which count reaches 0.
        if (nPts > 32768)
        {
          int count = nPts;
          int chunk = 32768;
          int localRead = new int();
          do
          {
            if (!Win32Import.ReadFile(m_handle, (void*)pb, chunk * sizeof(LASPointFormat0), &localRead, 0))
            {
              try
              {
                System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
                  unchecked((int)0x80070000));
              }
              catch (Exception ex) { throw new Exception("Attempting read file: " + m_strFilename, ex); }
            }
            // numRead sums the bytes each ReadFile reports, so the result counts what actually
            // arrived.
            numRead += localRead;
            pb += chunk * sizeof(LASPointFormat0);

            count -= chunk;
            if (count > 32768)
            {
              chunk = 32768;
            }
            else
            {
              chunk = count;
            }
          } while (count > 0);
        }
        else
        {
          if (!Win32Import.ReadFile(m_handle, (void*)pb, nPts * sizeof(LASPointFormat0), &numRead, 0))
          {
            try
            {
              System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
                unchecked((int)0x80070000));
            }
            catch (Exception ex) { throw new Exception("Attempting read file: " + m_strFilename, ex); }
          }
        }
      }
      // Integer division counts only whole points; a partial point at end of file is not counted.
      retVal = numRead / sizeof(LASPointFormat0);
      m_uiNextPoint += (uint)retVal;
      return retVal;
    }

    /// <summary>
    /// Same steps as the format 0 overload, using the format 1 struct size.
    /// </summary>
    public unsafe int Read(LASPointFormat1[] apts, int nPts)
    {
      int retVal = 0;
      int numRead = 0;
      nPts = PointsLeft(nPts);
      fixed (LASPointFormat1* p = apts)
      {
        byte* pb = (byte*)p;
        if (m_nRecordLen > sizeof(LASPointFormat1))
        {
          return ReadRecords(pb, nPts, sizeof(LASPointFormat1));
        }
        if (nPts > 32768)
        {
          int count = nPts;
          int chunk = 32768;
          int localRead = new int();
          do
          {
            if (!Win32Import.ReadFile(m_handle, (void*)pb, chunk * sizeof(LASPointFormat1), &localRead, 0))
            {
              try
              {
                System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
                  unchecked((int)0x80070000));
              }
              catch (Exception ex) { throw new Exception("Attempting read file: " + m_strFilename, ex); }
            }
            numRead += localRead;
            pb += chunk * sizeof(LASPointFormat1);

            count -= chunk;
            if (count > 32768)
            {
              chunk = 32768;
            }
            else
            {
              chunk = count;
            }
          } while (count > 0);
        }
        else
        {
          if (!Win32Import.ReadFile(m_handle, (void*)pb, nPts * sizeof(LASPointFormat1), &numRead, 0))
          {
            try
            {
              System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
                unchecked((int)0x80070000));
            }
            catch (Exception ex) { throw new Exception("Attempting read file: " + m_strFilename, ex); }
          }
        }
      }
      retVal = numRead / sizeof(LASPointFormat1);
      m_uiNextPoint += (uint)retVal;
      return retVal;
    }

    /// <summary>
    /// Caps a request at the points left before m_uiNumPoints. With 100 points, next at 90 and a
    /// request of 50, it returns 10; at or past the end it returns 0.
    /// </summary>
    private int PointsLeft(int nPts)
    {
      return m_uiNextPoint >= m_uiNumPoints ? 0 : (int)Math.Min((uint)nPts, m_uiNumPoints - m_uiNextPoint);
    }

    // Reads nPts records of m_nRecordLen bytes, keeping the first nSize bytes of each
    private unsafe int ReadRecords(byte* pb, int nPts, int nSize)
    {
      // Zero points returns at once, with no allocation or read.
      if (nPts == 0)
      {
        return 0;
      }
      // One read fetches all records into a scratch buffer; 1000 records of 34 bytes need 34000
      // bytes.
      byte[] aby = new byte[nPts * m_nRecordLen];
      int numRead = 0;
      fixed (byte* pRec = aby)
      {
        if (!Win32Import.ReadFile(m_handle, (void*)pRec, aby.Length, &numRead, 0))
        {
          try
          {
            System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
              unchecked((int)0x80070000));
          }
          catch (Exception ex) { throw new Exception("Attempting read file: " + m_strFilename, ex); }
        }
        // Bytes become whole records; a trailing part record is left out of the count and is not
        // copied.
        numRead /= m_nRecordLen;
        for (int i = 0; i < numRead; i++)
        {
          // The first nSize bytes of each record go to slot i of the packed destination, and the
          // remaining m_nRecordLen - nSize bytes are dropped. With 34-byte records and nSize 28,
          // record 2 is read from byte 68 and written at byte 56.
          Buffer.MemoryCopy(pRec + i * m_nRecordLen, pb + i * nSize, nSize, nSize);
        }
      }
      // This path updates the counter itself because the Read overloads return its result
      // directly.
      m_uiNextPoint += (uint)numRead;
      return numRead;
    }

    /// <summary>
    /// Closes only a real handle and then clears it. A second call, or one after a failed Open,
    /// returns true without a system call.
    /// </summary>
    public bool Close()
    {
      if (m_handle != IntPtr.Zero && m_handle.ToInt32() != Win32Import.INVALID_HANDLE_VALUE)
      {
        bool bRet = Win32Import.CloseHandle(m_handle);
        m_handle = IntPtr.Zero;
        return bRet;
      }
      else
      {
        return true;
      }
    }

    public bool Seek(uint OffsetInPoints, System.IO.SeekOrigin Origin)
    {
      if (m_handle.ToInt32() == Win32Import.INVALID_HANDLE_VALUE ||
        m_handle == IntPtr.Zero)
      {
        return false;
      }
      Int64 iSeekPos;
      // Bytes per point are the record length when it exceeds the format's struct size (20 for
      // format 0, 28 for any other), else that struct size. For format 1 with no record length and
      // points starting at byte 227, point 10 from Begin is byte 280 + 227 = 507.
      if (m_nRecordLen > (m_iPointFormat == 0 ? 20 : 28))
      {
        iSeekPos = (Int64)OffsetInPoints * m_nRecordLen;
      }
      else if (m_iPointFormat == 0)
      {
        iSeekPos = (Int64)OffsetInPoints * 20;
      }
      else
      {
        iSeekPos = (Int64)OffsetInPoints * 28;
      }
      uint iMoveMethod = Win32Import.FILE_CURRENT;
      if (Origin == System.IO.SeekOrigin.Begin)
      {
        iSeekPos += (Int64)m_uiOffsetToPointsInBytes;
        iMoveMethod = Win32Import.FILE_BEGIN;
        // The counter changes before the seek, so it stays changed if SetFilePointerEx then fails.
        m_uiNextPoint = OffsetInPoints;
      }
      else if (Origin == System.IO.SeekOrigin.Current)
      {
        // OffsetInPoints is unsigned, so Current only moves forward.
        m_uiNextPoint += OffsetInPoints;
      }
      else
      {
        // Any other origin, including End, is refused before the file pointer moves.
        return false;
      }

      return Win32Import.SetFilePointerEx(m_handle, iSeekPos, IntPtr.Zero, iMoveMethod);
    }
  }
  #endregion

  #region LAS Point Writer
  /// <summary>
  /// Writes raw point structs into an existing file from a given offset; it writes no header and
  /// keeps no point count.
  /// </summary>
  public class LASPointWriter
  {
    private IntPtr m_handle;
    private int m_iPointFormat;

    private string m_fileName = "";

    /// <summary>
    /// OPEN_EXISTING means the file must already exist and is not truncated. The write handle still
    /// lets others read, and sequential-scan access is requested.
    /// </summary>
    public bool Open(string FileName, uint OffsetToPoints)
    {
      m_fileName = FileName;
      m_handle = Win32Import.CreateFile(FileName,
                                        Win32Import.GENERIC_WRITE,
                                        Win32Import.FILE_SHARE_READ,
                                        0,
                                        Win32Import.OPEN_EXISTING,
                                        Win32Import.FILE_FLAG_SEQUENTIAL_SCAN,
                                        0);
      if (m_handle.ToInt32() == Win32Import.INVALID_HANDLE_VALUE)
      {
        try
        {
          System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
            unchecked((int)0x80070000));
        }
        catch (Exception ex) { throw new Exception("Attempting to open file for write: " + FileName, ex); }
      }
      return Win32Import.SetFilePointerEx(m_handle, (Int64)OffsetToPoints, IntPtr.Zero, Win32Import.FILE_BEGIN);
    }

    /// <summary>
    /// Writes nPts format 0 points in one WriteFile call, with no chunking or point limit, and
    /// returns how many whole points were written.
    /// </summary>
    public unsafe int Write(LASPointFormat0[] apts, int nPts)
    {
      int retVal = 0;
      int numWritten = 0;
      fixed (LASPointFormat0* p = apts)
      {
        byte* pb = (byte*)p;
        if (!Win32Import.WriteFile(m_handle, (void*)pb, nPts * sizeof(LASPointFormat0), &numWritten, 0))
        {
          try
          {
            System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
              unchecked((int)0x80070000));
          }
          catch (Exception ex) { throw new Exception("Attempting to write to file: " + m_fileName, ex); }
        }
      }
      retVal = numWritten / sizeof(LASPointFormat0);
      return retVal;
    }

    /// <summary>
    /// Same as the format 0 overload, using the format 1 struct size.
    /// </summary>
    public unsafe int Write(LASPointFormat1[] apts, int nPts)
    {
      int retVal = 0;
      int numWritten = 0;
      fixed (LASPointFormat1* p = apts)
      {
        byte* pb = (byte*)p;
        if (!Win32Import.WriteFile(m_handle, (void*)pb, nPts * sizeof(LASPointFormat1), &numWritten, 0))
        {
          try
          {
            System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
              unchecked((int)0x80070000));
          }
          catch (Exception ex) { throw new Exception("Attempting to write to file: " + m_fileName, ex); }
        }
      }
      retVal = numWritten / sizeof(LASPointFormat1);
      return retVal;
    }

    /// <summary>
    /// Origin goes straight to SetFilePointerEx as its move method (0 begin, 1 current, 2 end). The
    /// byte offset is points times 20 or 28, and from the beginning it counts from the file start,
    /// not from the offset given to Open.
    /// </summary>
    public bool Seek(int OffsetInPoints, int Origin)
    {
      if (m_handle.ToInt32() == Win32Import.INVALID_HANDLE_VALUE ||
        m_handle == IntPtr.Zero)
      {
        return false;
      }
      Int64 iSeekPos;
      if (m_iPointFormat == 0)
      {
        iSeekPos = (Int64)OffsetInPoints * 20;
      }
      else
      {
        iSeekPos = (Int64)OffsetInPoints * 28;
      }
      return Win32Import.SetFilePointerEx(m_handle, iSeekPos, IntPtr.Zero, (uint)Origin);
    }

    /// <summary>
    /// Unlike the reader, a failed CloseHandle throws with the file name instead of returning
    /// false. The finally clears the handle, so a later Close does nothing.
    /// </summary>
    public bool Close()
    {
      if (m_handle != IntPtr.Zero && m_handle.ToInt32() != Win32Import.INVALID_HANDLE_VALUE)
      {
        bool bRet = Win32Import.CloseHandle(m_handle);
        if (!bRet)
        {
          try
          {
            System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetLastWin32Error() |
              unchecked((int)0x80070000));
          }
          catch (Exception ex) { throw new Exception("Attempting to close file: " + m_fileName, ex); }
          finally { m_handle = IntPtr.Zero; }
        }
        m_handle = IntPtr.Zero;
        return bRet;
      }
      else
      {
        return true;
      }
    }
  }
  #endregion
}
