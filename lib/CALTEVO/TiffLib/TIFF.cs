using System;
using System.Runtime.InteropServices;

namespace CALTEVO.TiffLib
{
	public abstract class TIFF
	{
		
		//-----
		// Open/Close methods

		[DllImport("libtiff3.dll")]
		public static extern IntPtr TIFFOpen(string filename, string mode);

		[DllImport("libtiff3.dll")]
		public static extern void TIFFClose(IntPtr tif);
		
		//-----
		//set/get field methods

		[DllImport("libtiff3.dll")]
		public static extern int TIFFSetField(IntPtr tif, TiffTag tag, int val);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFSetField(IntPtr tif, TiffTag tag, ushort[] val1, ushort[] val2, ushort[] val3);

		[DllImport("libtiff3.dll", EntryPoint = "TIFFSetField")]
		public static extern int TIFFSetFieldD(IntPtr tif, TiffTag tag, int n, double[] val);

		[DllImport("libtiff3.dll", EntryPoint = "TIFFSetField")]
		public static extern int TIFFSetFieldSz(IntPtr tif, TiffTag tag, Byte[] val);

		[DllImport("libtiff3.dll", EntryPoint = "TIFFSetField")]
		public static extern int TIFFSetFieldUS(IntPtr tif, int tag, int n, UInt16[] val);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFGetField(IntPtr tif, TiffTag tag, ref uint val);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFGetField(IntPtr tif, TiffTag tag, ref Byte[] val);

		[DllImport("libtiff3.dll")]
		public static extern unsafe int TIFFGetField(IntPtr tif, TiffTag tag, out ushort* val1, out ushort* val2, out ushort* val3);

		//-----
		//read/write scan methods

		[DllImport("libtiff3.dll")]
		public static extern int TIFFReadScanline(IntPtr tif, [In, Out] Byte[] buf, uint row, uint sample);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFWriteScanline(IntPtr tif, Byte[] buf, uint row, uint sample);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFWriteTile(IntPtr tif, Byte[] buf, uint x, uint y, uint z, uint sample);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFWriteEncodedTile(IntPtr tif, int tileNum, Byte[] buf, IntPtr tileSize);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFReadTile(IntPtr tif, [In, Out] Byte[] buf, uint x, uint y, uint z, uint sample);
		

		//-----
		//tile methods
		[DllImport("libtiff3.dll")]
		public static extern int TIFFTileSize(IntPtr tif);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFTileRowSize(IntPtr tif);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFVTileSize(IntPtr tif, uint nrows);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFComputeTile(IntPtr tif, uint x, uint y, uint z, uint sample);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFCheckTile(IntPtr tif, uint x, uint y, uint z, uint sample);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFNumberOfTiles(IntPtr tif);

				
		//-----
		//directory methods
		[DllImport("libtiff3.dll")]
		public static extern UInt32 TIFFNumberOfDirectories(IntPtr tif);

		[DllImport("libtiff3.dll")]
		public static extern int TIFFSetDirectory(IntPtr tif, UInt32 tdir);

		[DllImport("libtiff3.dll")]
		public static extern Int32 TIFFWriteDirectory(IntPtr tif);

		[DllImport("libtiff3.dll")]
		public static extern Int32 TIFFCreateDirectory(IntPtr tif);

		[DllImport("libtiff3.Dll")]
		public static extern UInt32 TIFFCurrentDirectory(IntPtr tif);

		[DllImport("libtiff3.Dll")]
		public static extern Int32 TIFFSetSubDirectory(IntPtr tif, UInt64 diroff);

		[DllImport("libtiff3.Dll")]
		public static extern UInt64 TIFFCurrentDirOffset(IntPtr tif);


		//-----
		//other methods

		[DllImport("libtiff3.Dll")]
		public static extern Int32 TIFFFlush(IntPtr tif);

		[DllImport("libtiff3.Dll")]
		public static extern Int32 TIFFIsTiled(IntPtr tif);
		
		[DllImport("libtiff3.Dll")]
		public static extern Int32 TIFFScanlineSize(IntPtr tif);


		//-----
		//Init TiffTagWriter dll - libgeotiff codes
		[DllImport("TiffTagWriter.dll")]
		public static extern int InitTiffTagWriter();

		//Write geotiff codes
		// -----
		// WRI_IngrMatrix33918() - writes the full (6-element) IngrMatrix33918 tag
		//
		// Arguments:
		//	tif         - handle to pointer to TIFF object as returned by TIFFOpen()
		//	dgnFileName - name of the DGN file from which is matrix computed
		//	matrix      - array of 6 doubles that define the following matrix:
		//  
		//    [ x ]   [ matrix[0] matrix[3] matrix[6] ] [ x_uor ]
		//    [ y ] = [ matrix[1] matrix[4] matrix[7] ] [ y_uor ]
		//    [ 1 ]   [ 0         0         1         ] [ 1     ]

		[DllImport("TiffTagWriter.dll")]
        public static extern int WriteIngrMatrix33918(IntPtr tif, string dgnFileName, double[] matrix);

		// WriteIngrMatrix33918FromTFW() - writes the first 4 elements of the matrix
		// based on contents of ARC/INFO TFW (World) file.
		//
		// Arguments:
		//  tif         - handle to pointer to TIFF object as returned by TIFFOpen()
		//  dgnFileName - name of the DGN file from which is matrix computed; may
		//                be NULL if not defined
		//  tfwFileName - name of the TFW file
		//  dUorsPerMasterUnit - number of units on the dgn file per master unit

		[DllImport("TiffTagWriter.dll")]
		public static extern int WriteIngrMatrix33918FromTFW(IntPtr tif, string dgnFileName, string tfwFileName,double dUorsPerMasterUnit);

		// -----
		// CopyIngrMatrix33918() - copies the full (6-element) IngrMatrix33918
		//                         tag from one TIFF to another.
		//
		// Arguments:
		//  tifIn   - handle to pointer to input TIFF object as returned by TIFFOpen()
		//  tifOut  - handle to pointer to output TIFF object as returned by TIFFOpen()
		//  dScaleFactor - overview scale (in X/Y) factor.
		[DllImport("TiffTagWriter.dll")]
		public static extern int CopyIngrMatrix33918(
			IntPtr tiffIn,
			IntPtr tiffOut,
			double dScaleFactor);

		// -----
		// SetIngrMatrix33918() - writes the full (6-element) IngrMatrix33918
		//                        tag to the named TIFF file.
		//
		// Arguments:
		//  tiffFileName - name of the TIFF file
		//  dgnFileName  - name of the DGN file from which is matrix computed
		//  matrix       - array of 6 doubles that define the following matrix:
		//
		//    [ x ]   [ matrix[0] matrix[3] matrix[6] ] [ x_uor ]
		//    [ y ] = [ matrix[1] matrix[4] matrix[7] ] [ y_uor ]
		//    [ 1 ]   [ 0         0         1         ] [ 1     ]
		[DllImport("TiffTagWriter.dll")]
		public static extern int SetIngrMatrix33918(string tiffFileName, string dgnFileName, double[] matrix);
	}
}
