using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace CALTEVO.iDEMSLib
{
	/// <summary>
	/// The kernel32 file calls the LAS point reader and writer make (CreateFile, SetFilePointerEx, ReadFile,
	/// WriteFile, CloseHandle), done with FileStreams: a handle is the key of an open stream.
	/// </summary>
	public static unsafe class Win32Import
	{
		public const uint GENERIC_READ = 0x80000000;
		public const uint GENERIC_WRITE = 0x40000000;
		public const uint FILE_SHARE_READ = 0x00000001;
		public const uint OPEN_EXISTING = 3;
		public const uint FILE_FLAG_SEQUENTIAL_SCAN = 0x08000000;
		public const uint FILE_BEGIN = 0;
		public const uint FILE_CURRENT = 1;
		public const int INVALID_HANDLE_VALUE = -1;

		private static Dictionary<int, FileStream> m_streams = new Dictionary<int, FileStream>();
		private static int m_nLastHandle;

		/// <summary>
		/// Opens a file; the creation and flag values of Win32 are those of FileMode and FileOptions.
		/// Returns INVALID_HANDLE_VALUE when the file cannot be opened.
		/// </summary>
		public static IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, int securityAttributes,
			uint creationDisposition, uint flagsAndAttributes, int templateFile)
		{
			FileAccess access = (desiredAccess & GENERIC_READ) != 0 ? FileAccess.Read : 0;
			if ((desiredAccess & GENERIC_WRITE) != 0)
				access |= FileAccess.Write;
			FileStream fs;
			try
			{
				fs = new FileStream(fileName, (FileMode)creationDisposition, access, (FileShare)shareMode, 4096,
					(FileOptions)flagsAndAttributes);
			}
			catch (Exception)
			{
				return new IntPtr(INVALID_HANDLE_VALUE);
			}
			lock (m_streams)
			{
				m_streams[++m_nLastHandle] = fs;
				return new IntPtr(m_nLastHandle);
			}
		}

		private static FileStream stream(IntPtr handle)
		{
			lock (m_streams)
			{
				FileStream fs;
				m_streams.TryGetValue(handle.ToInt32(), out fs);
				return fs;
			}
		}

		public static bool SetFilePointerEx(IntPtr handle, long distanceToMove, IntPtr newFilePointer, uint moveMethod)
		{
			FileStream fs = stream(handle);
			if (fs == null)
				return false;
			try
			{
				fs.Seek(distanceToMove, (SeekOrigin)moveMethod);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads up to nBytes into buffer; at the end of the file fewer (or 0) bytes are read and the call still succeeds.
		/// </summary>
		public static bool ReadFile(IntPtr handle, void* buffer, int nBytes, int* nRead, int overlapped)
		{
			*nRead = 0;
			FileStream fs = stream(handle);
			if (fs == null)
				return false;
			byte[] abyBuf = new byte[nBytes];
			try
			{
				int n;
				while (*nRead < nBytes && (n = fs.Read(abyBuf, *nRead, nBytes - *nRead)) > 0)
					*nRead += n;
			}
			catch (Exception)
			{
				return false;
			}
			Marshal.Copy(abyBuf, 0, (IntPtr)buffer, *nRead);
			return true;
		}

		public static bool WriteFile(IntPtr handle, void* buffer, int nBytes, int* nWritten, int overlapped)
		{
			*nWritten = 0;
			FileStream fs = stream(handle);
			if (fs == null)
				return false;
			byte[] abyBuf = new byte[nBytes];
			Marshal.Copy((IntPtr)buffer, abyBuf, 0, nBytes);
			try
			{
				fs.Write(abyBuf, 0, nBytes);
			}
			catch (Exception)
			{
				return false;
			}
			*nWritten = nBytes;
			return true;
		}

		public static bool CloseHandle(IntPtr handle)
		{
			FileStream fs;
			lock (m_streams)
			{
				if (!m_streams.TryGetValue(handle.ToInt32(), out fs))
					return false;
				m_streams.Remove(handle.ToInt32());
			}
			try
			{
				fs.Close();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
