/*
 * Declares P/Invoke entry points into the native TriLibg.dll. CreateDT returns an int handle,
 * which every other call takes as its first argument, and FreeDT receives it at the end. Point and
 * interpolation data pass as raw IntPtr buffers, so callers must keep that memory valid for
 * whatever the native side does with it.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.Compression;

namespace CALTEVO.iDEMSLib.TriLibg 
{
	/// <summary>
	///  TriLibgImport: Enables the use of Native TriLibg functionality within the cs assembly.
	/// </summary>
	public class TriLibgImport 
	{
		#region TriLibg Native Functionality

		// TriLibg native commands
		const string TrilibgPath = "TriLibg.dll";

		[DllImport(TrilibgPath)]
        public static extern int CreateDT();

		[DllImport(TrilibgPath)]
        public static extern int FreeDT(int handle);

		[DllImport(TrilibgPath)]
        public static extern int InitializeDT(int handle, IntPtr pIn, int nPts);

		/// <summary>
		/// With default marshaling, bNearest is passed as a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport(TrilibgPath)]
        public static extern int RegisterInterpolationBuffer(int handle,  
				eDataType inDataType, eDataType outDataType, bool bNearest,
				IntPtr pIn, IntPtr pOut, UInt32 nIndexToNullValue); 

		[DllImport(TrilibgPath)]
        public static extern int RegisterZInterpolationBuffer(
				int handle, bool bOutput, 
				IntPtr pIn, IntPtr pOut,
				UInt32 nIndexToNullValue);

		[DllImport(TrilibgPath)]
        public static extern int UnregisterInterpolationBuffers(int handle);

		/// <summary>
		/// The grid is described by a start (xs, ys), steps (dx, dy), and cols by rows cells, with
		/// bufWidth as the row stride.
		/// </summary>
		[DllImport(TrilibgPath)]
        public static extern int InterpolateBuffers(
				int handle, double xs, double ys, 
				double dx, double dy, 
				int cols, int rows, int bufWidth, 
				double dMaxArea); 

		[DllImport(TrilibgPath)]
        public static extern int TriangulateDT(int handle);

		#endregion
	}
}
