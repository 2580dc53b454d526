/*
 * Builds reduced-resolution copies of a tiled 8-bit TIFF, then packs them into one file. MkOvs
 * reads the source size and asks computeNumOVs how many halvings to make. It then calls mkOv once
 * per level: each level reads the file written by the level before it and writes root.N.tif beside
 * the source, plus a scaled .tfw when the source has one. mkOv halves an image by reading input
 * tiles in 2 x 2 groups, with average or zero filling one 128 x 128 quarter of each 256 x 256
 * output tile. AddInternOVsFromExternOVs expects those level files: it copies the source tiles and
 * then each root.N.tif into successive directories of a single output TIFF.
 */
using System;
using System.IO;
using System.Globalization;

namespace CALTEVO.TiffLib
{
	/// <summary>
	/// The OvGen class provides the static methods needed to generate OverViews and to
	/// create a new image file with embedded OverViews
	/// </summary>
	public abstract class OvGen
	{
		///<summary>
		/// Create OVs is a function that accepts a filename for a TIFF file along with a
		/// JPEG quality setting, then produces tiled overviews in the file of the same directory
		/// with the same root name as the source image filename, but with the following extension
		/// pattern: <root_filename>.<ov_number>.tif.
		/// 
		/// The ov_number is determined by the overview dimension to match or be just below the
		/// 128 pixel size. The function returns the number of overviews generated.
		///</summary>
		///<param name="strFile"> The input filename.</param>
		///<param name="nJPEGQuality"> The jpeg quality value.</param>
		///<returns>The number of OV levels should be </returns>
		public static int MkOvs(string strFile, int nJPEGQuality)
		{
			/*************************
			* Prepare the input file *
			*************************/
			IntPtr inTif = TIFF.TIFFOpen(strFile,"r");
			if (inTif == IntPtr.Zero)
				throw new Exception("Could not open '" + strFile + "'");

			UInt32 uiWidth =0;
			UInt32 uiHeight=0;

			//get the image dimensions
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGEWIDTH, ref uiWidth) ;
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGELENGTH, ref uiHeight);
			// The handle is used only to read the size and is closed before any level is made,
			// because mkOv opens its own input and output files.
			TIFF.TIFFClose(inTif);

			// Example: a 1000 x 3000 source gives 4 levels, whose short sides follow
			// computeNextOVSize as 500, 250, 125 and 63.
			int numOVs = computeNumOVs(uiWidth, uiHeight);
			// The world file sits beside the source under the same root name; with a bare file
			// name the directory is empty, and Path.Combine leaves just the root.
			string worldFile = Path.Combine(Path.GetDirectoryName(strFile), Path.GetFileNameWithoutExtension(strFile));
			worldFile += ".tfw";

			// Stays all zero when there is no world file, and is then never written out. Once
			// filled, it is updated in place level after level, so each level's values build on
			// the previous level's values.
			double[] worldInfo = new double[6];
			StreamReader reader;
			if (File.Exists(worldFile))
			{
				reader = File.OpenText(worldFile);
				for (int p=0; p < 6; p++)
					worldInfo[p]= System.Convert.ToDouble(reader.ReadLine(), CultureInfo.InvariantCulture);
				reader.Close();
			}

			// Each level is made from the previous level's file, not from the source, so level N
			// is the source halved N times.
			string strInFile = strFile;
			for (int nLevel = 1; nLevel <= numOVs; nLevel++)
			{
				string[] sa = new string[6];

				sa[0] = Path.GetDirectoryName(strFile);
				// The separator is added only when there is a directory, so a bare input name
				// gives an output such as root.1.tif in the current directory.
				sa[1] = sa[0].Length > 0 ? Path.DirectorySeparatorChar.ToString() : "";
				sa[2] = Path.GetFileNameWithoutExtension(strFile);
				sa[3] = ".";
				sa[4] = nLevel.ToString();
				sa[5] = ".tif";

				string strOutFile = string.Concat(sa);
				// On false, levels 1 to nLevel - 1 are complete and are the count returned; mkOv
				// may still have left a file for this level, but it is not counted and no later
				// levels or world files are made.
				if (!mkOv(strInFile, strOutFile, nJPEGQuality))
					return nLevel - 1;
				strInFile = strOutFile;
				if (!File.Exists(worldFile))
					continue;	// no world file for the source, none for its overviews
				// Indices 0 to 3 are the pixel step terms and 4 and 5 the coordinates of the first
				// pixel centre. Example: a step of 10, no rotation and x 1000 give a new x of 1000
				// + (10 + 0) / 2 = 1005 and a new step of 20.
				string worldFileName = Path.Combine(Path.GetDirectoryName(strOutFile), Path.GetFileNameWithoutExtension(strOutFile) + ".tfw");
				StreamWriter worldWriter = new StreamWriter(worldFileName);
				// an overview pixel covers 2 x 2 pixels of the level above: its centre is half a pixel further in
				worldInfo[4] += (worldInfo[0] + worldInfo[2]) / 2;
				worldInfo[5] += (worldInfo[1] + worldInfo[3]) / 2;
				// All four step terms are doubled, rotation included, because one overview pixel
				// spans two pixels of the level above in both directions.
				worldInfo[0] = worldInfo[0] * 2;
				worldInfo[1] = worldInfo[1] * 2;
				worldInfo[2] = worldInfo[2] * 2;
				worldInfo[3] = worldInfo[3] * 2;
				for (int a = 0;a < 6;a++)
					worldWriter.WriteLine(worldInfo[a].ToString(CultureInfo.InvariantCulture));
				worldWriter.Close();
			}
			return numOVs;
		}

		/// <summary>
		/// Writes one level into strOutFile: the input halved in both directions, as 256 x 256
		/// tiles. Returns false without writing pixels when either file cannot be opened or the
		/// input's format check fails. When any tile read fails, it still finishes and closes the
		/// file but returns false.
		/// </summary>
		private static unsafe bool mkOv(string strInFile, string strOutFile, int nJPEGQuality)
		{
			IntPtr inTif = TIFF.TIFFOpen(strInFile,"r");
			if (inTif == IntPtr.Zero)
				return false;
				
			IntPtr outTif = TIFF.TIFFOpen(strOutFile,"w");
			if (outTif == IntPtr.Zero)
			{
				TIFF.TIFFClose(inTif);
				return false;
			}

			UInt32 tsmpp = 1;	// the TIFF default when the tag is absent
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, ref tsmpp);
			// Only one or three 8-bit samples per pixel pass, since average and zero lay out the
			// output at one or three bytes per pixel.
			if ((tsmpp != 3 && tsmpp != 1) || !isIn8BitTilesOf256(inTif))
			{
				TIFF.TIFFClose(inTif);
				TIFF.TIFFClose(outTif);
				return false;
			}
		
			UInt32 uiWidth =0;
			UInt32 uiHeight=0;
			UInt32 tiffCompression=0;
			UInt32 Photometric=0;

			//get the image dimensions
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGEWIDTH, ref uiWidth) ;
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGELENGTH, ref uiHeight);
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_PHOTOMETRIC, ref Photometric);
			PhotometricType tPhotometric = (PhotometricType)Photometric;

			ushort[] IDred   = null;
			ushort[] IDgreen = null;
			ushort[] IDblue  = null;

			if ( tPhotometric == PhotometricType.PHOTOMETRIC_PALETTE )
			{
				IDred   = new UInt16[256];
				IDgreen = new UInt16[256];
				IDblue  = new UInt16[256];
				UInt16* temp_i1=null, temp_i2=null, temp_i3=null;
				// For 8-bit data the colour map holds 256 entries per channel. They are copied out
				// of the library's memory into managed arrays, which TIFFSetField then writes to
				// the output.
				TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_COLORMAP, out temp_i1, out temp_i2, out temp_i3);
				for ( int k=0; k<256; k++ )
				{
					IDred[k] = *temp_i1++;
					IDgreen[k] = *temp_i2++;
					IDblue[k] = *temp_i3++;
				}
			}
		
			uint PlanarConfig = 1;
			// For a JPEG-compressed input, the colour mode is set to 1 (the value held in
			// PlanarConfig), which in libtiff makes the JPEG codec return RGB samples. The
			// averaging then sees the same three-byte layout as an RGB image.
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_COMPRESSION, ref tiffCompression);
			if ( tiffCompression == (uint)(Compression.COMPRESSION_JPEG) )
				TIFF.TIFFSetField(inTif, TiffTag.TIFFTAG_JPEGCOLORMODE, (int)PlanarConfig);

			// compute dims for overview
			uint ODW = (uint)uiWidth>>8;
			// ODW and ODH count input tiles across and down, rounded up. Their parity decides
			// whether the last output column or row has a right or lower input tile to read.
			// Example: a width of 1100 gives ODW 5, so the last output column covers only input
			// column 4.
			if ((uiWidth & 0xff)!= 0)
				ODW++;
			uint ODH = uiHeight>>8;
			if ((uiHeight & 0xff)!= 0)
				ODH++;
			uint OVW, OVH;
			// Each output side is its input side halved and rounded up, the same rule
			// AddInternOVsFromExternOVs uses to predict these sizes.
			computeNextOVSize(uiWidth, uiHeight, out OVW, out OVH);

			//change tag on Outfile for overviews
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_IMAGELENGTH, (int)OVH);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_IMAGEWIDTH, (int)OVW);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_BITSPERSAMPLE, 8);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_ORIENTATION, 1);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, (int)tsmpp);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SAMPLEFORMAT, 1);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)Photometric);
			// Photometric 3 is the TIFF palette value, so the copied colour map goes with the
			// indices that average keeps unchanged.
			if ( Photometric == 3 )
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COLORMAP, IDred, IDgreen, IDblue);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PLANARCONFIG, 1);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_TILEWIDTH, 256 );
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_TILELENGTH, 256 );
		
			// PackBits input stays PackBits. Otherwise a non-zero quality switches the output to
			// JPEG, while quality 0 sets no compression tag and only relabels YCbCr output as RGB.
			if ( tiffCompression == (uint)(Compression.COMPRESSION_PACKBITS) )
			{
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COMPRESSION, (int)tiffCompression);
			}
			else
			{
				if ( nJPEGQuality != 0 )
				{
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COMPRESSION, (int)Compression.COMPRESSION_JPEG);
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_JPEGQUALITY, nJPEGQuality);
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_JPEGCOLORMODE, (int)PlanarConfig);
				}
				else
				{
					if ( tPhotometric == PhotometricType.PHOTOMETRIC_YCBCR )
					{
						TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)PhotometricType.PHOTOMETRIC_RGB);
					}
				}
			}
		
			//read in an input tile and average, then write tile to out file
			uint tTileWidth = 65536;
			// One buffer holds a 256 x 256 input tile and the other builds the output tile, at
			// tsmpp bytes per pixel, so 65536 or 196608 bytes each.
			byte[] tBuf = new byte[tTileWidth*tsmpp];
			byte[] outBuf = new byte[tTileWidth*tsmpp];

			// TW and TH count output tiles, each of which covers 512 input pixels, a 2 x 2 group
			// of input tiles. Example: a width of 1300 gives TW 3 and ODW 6, while 1100 gives TW 3
			// and ODW 5.
			uint TW = uiWidth>>9;
			if ((uiWidth & 0x01ff)!= 0)
				TW++;
			uint TH = uiHeight>>9;
			if ((uiHeight & 0x01ff)!= 0)
				TH++;
		
			uint th =0;
			uint tw =0;
			bool bRead = true;	// false once a tile of the input could not be read
			// Every output row but the last is done here. The inner loop covers every tile but the
			// last in the row, and its four input tiles always exist, since ODW is at least 2 * TW
			// - 1.
			for (th=0; th < TH-1; th++)
			{
				for (tw = 0; tw < TW-1; tw++)
				{
					// TIFFReadTile takes pixel coordinates, tw << 9 being tw * 512, and reads the
					// tile that holds that pixel; a negative result marks a failed read. Each read
					// is averaged at once, because tBuf is reused for the next quarter.
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, th<<9, 0, 0) >= 0;
					average(tBuf, ref outBuf, 0, 0, tPhotometric);
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, th<<9, 0, 0) >= 0; //upper right
					average(tBuf, ref outBuf, 128, 0, tPhotometric);
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, (th<<9)+256, 0, 0) >= 0; //lower left
					average(tBuf, ref outBuf, 0, 128, tPhotometric);
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, (th<<9)+256, 0, 0) >= 0; //lower right
					average(tBuf, ref outBuf, 128, 128, tPhotometric);
					// The output tile sits at tw * 256, th * 256, half the input position.
					TIFF.TIFFWriteTile(outTif, outBuf, tw<<8, th<<8, 0, 0);
				}
				//do last column on the right hand side
				bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, th<<9, 0, 0) >= 0;
				average(tBuf, ref outBuf, 0, 0, tPhotometric);

				bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, (th<<9)+256, 0, 0) >= 0; //lower left
				average(tBuf, ref outBuf, 0, 128, tPhotometric);

				// Here tw is TW - 1, the last output column, whose left input tiles always exist.
				// An odd ODW means there is no input column 2 * tw + 1, so the right half is
				// zeroed instead of read.
				if ((ODW & 1)!= 0)
				{
					zero(ref outBuf, 128, 0, tPhotometric);
					zero(ref outBuf, 128, 128, tPhotometric);
				}
				else
				{
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, th<<9, 0, 0) >= 0; //upper right
					average(tBuf, ref outBuf, 128, 0, tPhotometric);
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, (th<<9)+256, 0, 0) >= 0; //lower right
					average(tBuf, ref outBuf, 128, 128, tPhotometric);
				}
				TIFF.TIFFWriteTile(outTif, outBuf, tw<<8, th<<8, 0, 0);
			}
			//do the rest of the bottom row, and handle special cases of last row or column
			tw =0;
			// After the outer loop, th is TH - 1, the last output row. Its lower input tiles exist
			// only when ODH is even.
			for (tw = 0; tw < TW-1; tw++)
			{
				bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, th<<9, 0, 0) >= 0;
				average(tBuf, ref outBuf, 0, 0, tPhotometric);

				bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, th<<9, 0, 0) >= 0; //upper right
				average(tBuf, ref outBuf, 128, 0, tPhotometric);

				// With odd ODH there is no input row of tiles 2 * th + 1, so the lower half of
				// each bottom tile is zeroed.
				if ((ODH & 1)!= 0)
				{
					zero(ref outBuf, 0, 128, tPhotometric);
					zero(ref outBuf, 128, 128, tPhotometric);
				}
				else
				{
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, (th<<9)+256, 0, 0) >= 0; //lower left
					average(tBuf, ref outBuf, 0, 128, tPhotometric);
					bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, (th<<9)+256, 0, 0) >= 0; //lower right
					average(tBuf, ref outBuf, 128, 128, tPhotometric);
				}
				TIFF.TIFFWriteTile(outTif, outBuf, tw<<8, th<<8, 0, 0);
			}
			//do the last tile in the last row and bottom right part specially
			bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, th<<9, 0, 0) >= 0;
			average(tBuf, ref outBuf, 0, 0, tPhotometric);
			// The bottom-right tile combines both tests: its lower right quarter is read only when
			// ODW and ODH are both even.
			if ((ODW & 1)!= 0)
				zero(ref outBuf, 128, 0, tPhotometric);
			else
			{
				bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, th<<9, 0, 0) >= 0; //upper right
				average(tBuf, ref outBuf, 128, 0, tPhotometric);
			}
			if ((ODH & 1)!= 0)
			{
				zero(ref outBuf, 0, 128, tPhotometric);
			}
			else
			{
				bRead &= TIFF.TIFFReadTile(inTif, tBuf, tw<<9, (th<<9)+256, 0, 0) >= 0; //lower left
				average(tBuf, ref outBuf, 0, 128, tPhotometric);
			}
			if (((ODW & 1)!=0) || ((ODH & 1)!=0))
				zero(ref outBuf, 128, 128, tPhotometric);
			else
			{
				bRead &= TIFF.TIFFReadTile(inTif, tBuf, (tw<<9)+256, (th<<9)+256, 0, 0) >= 0; //lower right
				average(tBuf, ref outBuf, 128, 128, tPhotometric);
			}
			TIFF.TIFFWriteTile(outTif, outBuf, tw<<8, th<<8, 0, 0);

			TIFF.TIFFClose(inTif);
			TIFF.TIFFClose(outTif);
			// True only if every tile read above succeeded; the results of the writes are not
			// checked.
			return bRead;
		}
		private enum ePhotometric
		{
			RGB,
			PAN,
			COLORNDX
		}
		/// <summary>
		/// Shrinks one 256 x 256 input tile into the 128 x 128 quarter of outBuf that starts at
		/// column ocs and row ors, each 0 or 128. Output row y takes input rows 2(y - ors) and 2(y
		/// - ors) + 1, and each output pixel takes input pixels 2k and 2k + 1 from both rows.
		/// </summary>
		private static void average(byte[] tBuf, ref byte[] outBuf, uint ocs, uint ors, 
									PhotometricType pmType)
		{
			uint x;
			uint ind0, ind1, ind2, ind3;
			uint bB, bG, bR, bA;

			if ((pmType == PhotometricType.PHOTOMETRIC_RGB)||(pmType == PhotometricType.PHOTOMETRIC_YCBCR))
			{
				for (uint y = ors; y < ors + 128; y++)
				{
					// Multiplication binds tighter than the shift, so ind0 is row * 3 * 256, the
					// byte offset of the upper input row of the pair. ind2 is the row below, and
					// ind1 and ind3 point one pixel to the right of each.
					ind0 = 3*((y-ors)*2)<<8; ind1 = ind0 + 3;
					ind2 = 3*((((y-ors)*2)+1))<<8; ind3 = ind2 + 3;
					x = 3*((y<<8) + ocs);
		
					for (uint o = ocs; o < ocs+128; o++)
					{
						// Four samples sum to at most 1020. Shifting up 8, adding 512 and shifting
						// down 10 divides by 4, rounding half up. Example: 10 + 11 + 12 + 13 = 46
						// gives (11776 + 512) >> 10 = 12.
						bB = (uint)(tBuf[ind0++] + tBuf[ind1++] + tBuf[ind2++] + tBuf[ind3++]) << 8;
						outBuf[x++] = (byte)((bB+512) >> 2 >> 8); 
		 
						bG = (uint)(tBuf[ind0++] + tBuf[ind1++] + tBuf[ind2++] + tBuf[ind3++]) << 8;
						outBuf[x++] = (byte)((bG+512) >> 2 >> 8); 
		 
						bR = (uint)(tBuf[ind0++] + tBuf[ind1++] + tBuf[ind2++] + tBuf[ind3++]) << 8;
						outBuf[x++] = (byte)((bR+512) >> 2 >> 8); 
						 
						// After its three reads each index stands on the next pixel; adding 3 more
						// moves it two pixels on in all, past the pixel its neighbour index
						// already read.
						ind0 = ind0 + 3;
						ind1 = ind1 + 3;
						ind2 = ind2 + 3;
						ind3 = ind3 + 3;
					}
				}
			}
			else if (pmType == PhotometricType.PHOTOMETRIC_PALETTE)
			{
				// Palette indices are not averaged, because the mean of two indices need not lie
				// between their colours; the top-left pixel of each 2 x 2 block is kept instead.
				for (uint y = ors; y < ors + 128; y++)
				{
					ind0 = (((y-ors)*2)<<8);
					x= (y<<8)+ocs;

					for (uint o = ocs; o < ocs+128; o++)
					{
						outBuf[x++] = tBuf[ind0];
						ind0 = ind0+2;
					}
				}
			}
			else
			{
				// One-sample data, such as grey, is averaged with the same rounding as the RGB
				// case, at one byte per pixel.
				for (uint y = ors; y < ors + 128; y++)
				{
					x = (y<<8)+ocs;
		 
					ind0 = ((y-ors)*2)<<8; ind1 = ind0 + 1;
					ind2 = ((y-ors)*2+1)<<8; ind3 = ind2 + 1;
		 
					for (uint o = ocs; o < ocs+128; o++)
					{
						bA = (uint)(tBuf[ind0] + tBuf[ind1] + tBuf[ind2] + tBuf[ind3]) << 8;
						outBuf[x++] = (byte)((bA+512) >> 2 >> 8); 
		 
						ind0 = ind0 + 2;
						ind1 = ind1 + 2;
						ind2 = ind2 + 2;
						ind3 = ind3 + 2;
					}
				}
			}
		}
		/// <summary>
		/// Sets one 128 x 128 quarter of outBuf to 0, for the parts of an edge output tile that
		/// have no input. The branches differ only in bytes per pixel, three or one.
		/// </summary>
		private static void zero(ref byte[] outBuf, uint ocs, uint ors, 
			PhotometricType pmType)
		{
			if ((pmType == PhotometricType.PHOTOMETRIC_RGB)||(pmType == PhotometricType.PHOTOMETRIC_YCBCR))
			{
				for (uint y = ors; y < ors + 128; y++)
				{
					for (uint x = 3*ocs; x < 3*(ocs+128); x++)
					{
						outBuf[((y<<8)*3) + x] = 0;
					}
				}
			}
			else if (pmType == PhotometricType.PHOTOMETRIC_PALETTE)
			{   // zeros
				for (uint y = ors; y < ors + 128; y++)
				{
					for (uint x = ocs; x < ocs+128; x++)
					{
						outBuf[(y<<8) + x] = 0;
					}
				}
			}
			else
			{   // hi-rez Pan (zeros)
				for (uint y = ors; y < ors + 128; y++)
				{
					for (uint x = ocs; x < ocs+128; x++)
					{
						outBuf[(y<<8) + x] = 0;
					}
				}
			}
		}
		// This is a simple function that takes a src image and its external OV files, and
		// creates an output file with the same image and the OVs embedded.
		public static unsafe void AddInternOVsFromExternOVs(string strFile, string strOutFile, int nJPEGQuality)
		{
			/*************************
			* Prepare the input file *
			*************************/
			IntPtr inTif = TIFF.TIFFOpen(strFile,"r");
			// The source must be in 8-bit 256 x 256 tiles, and its levels must already exist
			// beside it as root.1.tif onward. The output receives the source in its first
			// directory and one directory per level after it.
			if (inTif == IntPtr.Zero)
				throw new Exception("Could not open " + strFile);
			//Open tif file
			UInt32 uiWidth=0;
			UInt32 uiHeight=0;
			UInt32 tSamPerPix=1;	// the TIFF default when the tag is absent
			UInt32 Photometric=0;
			UInt32 tempCompression=0;
			//get the image dimensions
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGEWIDTH, ref uiWidth) ;
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGELENGTH, ref uiHeight);
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, ref tSamPerPix);
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_PHOTOMETRIC, ref Photometric);
			PhotometricType tPhotometric = (PhotometricType)Photometric;
			if (!isIn8BitTilesOf256(inTif))
			{
				TIFF.TIFFClose(inTif);
				throw new Exception(strFile + " is not in 8-bit tiles of 256 x 256");
			}


			UInt16[] IDred = null;
			UInt16[] IDblue = null;
			UInt16[] IDgreen = null;

			if ( tPhotometric == PhotometricType.PHOTOMETRIC_PALETTE )
			{
				IDred = new UInt16[256];
				IDgreen = new UInt16[256];
				IDblue = new UInt16[256];
				UInt16* temp_i1=null, temp_i2=null, temp_i3=null;
				TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_COLORMAP, out temp_i1, out temp_i2, out temp_i3);
				for ( int k = 0; k < 256; k++ )
				{
					IDred[k] = *temp_i1++;
					IDgreen[k] = *temp_i2++;
					IDblue[k] = *temp_i3++;
				}
			}
			TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_COMPRESSION, ref tempCompression);

			// Tags set before TIFFWriteDirectory belong to the directory being built. The full
			// image's tags mirror the source, and the same set is repeated below for each level.
			IntPtr outTif = TIFF.TIFFOpen(strOutFile,"w");
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_IMAGELENGTH, (int)uiHeight);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_IMAGEWIDTH, (int)uiWidth);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_BITSPERSAMPLE, 8);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_ORIENTATION, 1);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, (int)tSamPerPix);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SAMPLEFORMAT, 1);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)Photometric);
			if ( Photometric == 3 )
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COLORMAP, IDred, IDgreen, IDblue);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PLANARCONFIG, 1);
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_TILEWIDTH, 256 );
			TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_TILELENGTH, 256 );
		
			if ( tempCompression == (uint)(Compression.COMPRESSION_PACKBITS) )
			{
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COMPRESSION, (int)Compression.COMPRESSION_PACKBITS);
			}
			else
			{
				if ( nJPEGQuality != 0 )
				{
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COMPRESSION, (int)Compression.COMPRESSION_JPEG);
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_JPEGQUALITY, nJPEGQuality);
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_JPEGCOLORMODE, 0);
				}
				else
				{
					if ( tPhotometric == PhotometricType.PHOTOMETRIC_YCBCR )
					{
						TIFF.TIFFSetField(inTif, TiffTag.TIFFTAG_JPEGCOLORMODE, (int)Compression.COMPRESSION_NONE);
						TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)PhotometricType.PHOTOMETRIC_RGB);
					}
				}
			}
		
			//add the normal image
			byte[] bBuf = new byte[65536 * tSamPerPix]; // 256 x 256 x no. of bands
			// Tiles are copied one by one in raster order through bBuf. A read failure closes both
			// files and throws, leaving a partial output file.
			for (uint y = 0; y < uiHeight; y = y + 256)
			{
				for (uint x = 0; x < uiWidth; x = x + 256)
				{
					if (TIFF.TIFFReadTile(inTif, bBuf, x, y, 0, 0) < 0)
					{
						TIFF.TIFFClose(inTif);
						TIFF.TIFFClose(outTif);
						throw new Exception("Could not read " + strFile);
					}
					TIFF.TIFFWriteTile(outTif, bBuf, x, y, 0, 0);
				}
			}
		
			TIFF.TIFFClose(inTif);
			// Ends the first directory, so the tags set from here on start the next one.
			TIFF.TIFFWriteDirectory(outTif);

			//now add the OVs
			String strOVFile = "";
			// Recomputed from the source size with the same rule as MkOvs, so the names match the
			// files it wrote. If MkOvs stopped early, the first missing level throws below.
			int numOVs = computeNumOVs(uiWidth, uiHeight);

			uint InWidth, InHeight;
			uint OVWidth=uiWidth, OVHeight=uiHeight;

			for ( int k = 1; k <= numOVs; k++ )
			{
				// The predicted size is the previous level's size halved and rounded up. It is
				// written as tags before the level file is opened.
				computeNextOVSize(OVWidth, OVHeight, out InWidth, out InHeight);
				OVWidth=InWidth;
				OVHeight=InHeight;

				// Subfile type 1 marks the directory as a reduced-resolution version of the image.
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SUBFILETYPE, 1);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_IMAGELENGTH, (int)OVHeight);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_IMAGEWIDTH, (int)OVWidth);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_BITSPERSAMPLE, 8);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_ORIENTATION, 1);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, (int)tSamPerPix);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_SAMPLEFORMAT, 1);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)Photometric);
				if ( Photometric == 3 )
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COLORMAP, IDred, IDgreen, IDblue);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PLANARCONFIG, 1);
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_TILEWIDTH, 256 );
				TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_TILELENGTH, 256 );
		
				if ( tempCompression == (uint)(Compression.COMPRESSION_PACKBITS) )
				{
					TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COMPRESSION, (int)Compression.COMPRESSION_PACKBITS);
				}
				else
				{
					if ( nJPEGQuality != 0 )
					{
						TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_COMPRESSION, (int)Compression.COMPRESSION_JPEG);
						TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_JPEGQUALITY, nJPEGQuality);
						TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_JPEGCOLORMODE, 0);
					}
					else
					{
						if ( tPhotometric == PhotometricType.PHOTOMETRIC_YCBCR )
						{
							TIFF.TIFFSetField(outTif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)PhotometricType.PHOTOMETRIC_RGB);
						}
					}
				}
		
				// add the next OV
				strOVFile = Path.Combine(Path.GetDirectoryName(strFile), Path.GetFileNameWithoutExtension(strFile) + "." + k.ToString() + ".tif");
				inTif = TIFF.TIFFOpen(strOVFile,"r");
				if (inTif == IntPtr.Zero)
				{
					TIFF.TIFFClose(outTif);
					throw new Exception("Could not open " + strOVFile);
				}
				// The level file's own size replaces the prediction, both for the tile loop and
				// for the next level's halving.
				TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGEWIDTH,  ref OVWidth);
				TIFF.TIFFGetField(inTif, TiffTag.TIFFTAG_IMAGELENGTH, ref OVHeight);

				for (uint y = 0; y < OVHeight; y = y + 256)
				{
					for (uint x = 0; x < OVWidth; x = x + 256)
					{
						if (TIFF.TIFFReadTile(inTif, bBuf, x, y, 0, 0) < 0)
						{
							TIFF.TIFFClose(inTif);
							TIFF.TIFFClose(outTif);
							throw new Exception("Could not read " + strOVFile);
						}
						TIFF.TIFFWriteTile(outTif, bBuf, x, y, 0, 0);
					}
				}
				TIFF.TIFFClose(inTif);
				// Each level becomes its own directory, in order of decreasing size.
				TIFF.TIFFWriteDirectory(outTif);
			}
			TIFF.TIFFClose(outTif);
		}
		// The images are read and copied in 8-bit tiles of 256 x 256; a strip image has none.
		private static bool isIn8BitTilesOf256(IntPtr tif)
		{
			UInt32 tileWidth = 0, tileLength = 0, bitsPerSample = 1;	// the TIFF default when the tag is absent
			TIFF.TIFFGetField(tif, TiffTag.TIFFTAG_TILEWIDTH, ref tileWidth);
			TIFF.TIFFGetField(tif, TiffTag.TIFFTAG_TILELENGTH, ref tileLength);
			TIFF.TIFFGetField(tif, TiffTag.TIFFTAG_BITSPERSAMPLE, ref bitsPerSample);
			// All three must hold; callers do their own check of samples per pixel where they need
			// one.
			return tileWidth == 256 && tileLength == 256 && bitsPerSample == 8;
		}
		/// <summary>
		/// Counts how many halvings bring the shorter side to 64 or below. Example: 1000 halves to
		/// 500, 250, 125 and 62, giving 4. A shorter side of 64 or less gives 0, and then no levels
		/// are made.
		/// </summary>
		private static int computeNumOVs(uint uiWidth, uint uiHeight)
		{
			//determine the final OV size and the number of OVs
			int tempInt=(int)Math.Min(uiWidth, uiHeight);
			int nS=0;
			while (tempInt>64)
			{
				nS++;
				tempInt>>=1;
			}
			return nS;
		}
		/// <summary>
		/// Halves each side, rounding up so a last odd pixel still gets an overview pixel: 1001 x
		/// 600 gives 501 x 300.
		/// </summary>
		private static void computeNextOVSize(uint uiWidth, uint uiHeight, out uint uiOVW, out uint uiOVH)
		{
			uiOVW = uiWidth>>1;
			if ((uiWidth & 0x01)!= 0)
				uiOVW = uiOVW + 1;
			uiOVH = uiHeight>>1;
			if ((uiHeight & 0x01)!= 0) 
				uiOVH = uiOVH + 1;
		}
	}
}
