using System;
using System.IO;
using System.Linq;
using CALTEVO.GeoTiffLib;
using CALTEVO.Raster;
using CALTEVO.TiffLib;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the TIFF/GeoTIFF/raster library on TIFF files the tests write through its own libtiff P/Invokes.
	/// </summary>
	public class TiffTests : IDisposable
	{
		private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "pvtiff_" + Guid.NewGuid().ToString("N"));

		public TiffTests()
		{
			Directory.CreateDirectory(m_strDir);
		}

		public void Dispose()
		{
			Directory.Delete(m_strDir, true);
		}

		/// <summary>
		/// Writes an 8-bit TIFF in 256 x 256 tiles or in strips; sample s of pixel (x, y) is px(x, y, s).
		/// </summary>
		private string WriteTiff(string strName, int w, int h, int spp, bool bTiled, Func<int, int, int, int> px, bool bSppTag = true)
		{
			string strPath = Path.Combine(m_strDir, strName);
			IntPtr tif = TIFF.TIFFOpen(strPath, "w");
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_IMAGEWIDTH, w);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_IMAGELENGTH, h);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_BITSPERSAMPLE, 8);
			if (bSppTag)
				TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_SAMPLESPERPIXEL, spp);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)(spp >= 3 ? PhotometricType.PHOTOMETRIC_RGB : PhotometricType.PHOTOMETRIC_MINISBLACK));
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_PLANARCONFIG, 1);
			if (spp == 2 || spp == 4)
				TIFF.TIFFSetFieldUS(tif, 338, 1, new ushort[] { 2 });   // ExtraSamples: unassociated alpha
			int tw = bTiled ? 256 : w, th = bTiled ? 256 : 1;
			if (bTiled)
			{
				TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_TILEWIDTH, 256);
				TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_TILELENGTH, 256);
			}
			byte[] buf = new byte[tw * th * spp];
			for (int y0 = 0; y0 < h; y0 += th)
				for (int x0 = 0; x0 < w; x0 += tw)
				{
					for (int i = 0; i < buf.Length; i++)
					{
						int x = x0 + i / spp % tw, y = y0 + i / spp / tw;
						buf[i] = (byte)(x < w && y < h ? px(x, y, i % spp) : 0);
					}
					if (bTiled)
						TIFF.TIFFWriteTile(tif, buf, (uint)x0, (uint)y0, 0, 0);
					else
						TIFF.TIFFWriteScanline(tif, buf, (uint)y0, 0);
				}
			TIFF.TIFFClose(tif);
			return strPath;
		}

		[Fact]
		public void T1_RasterDataServer_ReadsTilesAndBandsOfATiff()
		{
			string strPath = WriteTiff("rgb.tif", 300, 200, 3, true, (x, y, s) => s == 0 ? x / 2 : s == 1 ? y : 7);
			RasterDataServer rds = new RasterDataServer(strPath);
			byte[] rgb = new byte[3];
			Assert.True(rds.InterpolatePixel(10, 270, InterpMethod.Nearest, rgb));   // in the second tile
			Assert.Equal(new byte[] { 135, 10, 7 }, rgb);
			Assert.True(rds.InterpolatePixel(10.75, 255.25, InterpMethod.Bilinear, rgb));   // across the tile edge
			Assert.Equal(new byte[] { 127, 11, 7 }, rgb);
			Assert.False(rds.InterpolatePixel(199.5, 0, InterpMethod.Nearest, rgb));
			rds.Dispose();

			rds = new RasterDataServer(strPath, 1, 0, BandTransform.Green);
			byte g;
			Assert.True(rds.InterpolatePixel(150, 260, InterpMethod.Nearest, out g));
			Assert.Equal(new object[] { 1u, BandTransform.Green, (byte)150 }, new object[] { rds.SamplesPerPixel, rds.EffectiveBandTransform, g });
			rds.Dispose();
			Assert.Equal(new ushort[] { 0, 1, 2 }, new[] { Raster.Raster.ChooseOverview(1, 0.5, 0.5), Raster.Raster.ChooseOverview(1, 3, 0.5),
				Raster.Raster.ChooseOverview(1, 3.5, 0.5) });
		}

		[Fact]
		public void RasterDataServer_ReadsStripsWithoutASamplesPerPixelTag()
		{
			string strPath = WriteTiff("gray.tif", 300, 256, 1, false, (x, y, s) => x + y, false);
			RasterDataServer rds = new RasterDataServer(strPath);   // the TIFF default is one sample per pixel
			byte v;
			Assert.True(rds.InterpolatePixel(150, 140, InterpMethod.Nearest, out v));   // pseudo-tile (1, 1) of 128 x 128
			Assert.Equal(290 & 255, v);
			rds.Dispose();
		}

		[Fact]
		public void RasterDataServer_FitsPseudoTilesOfAWideRgbStripImageToASmallCache()
		{
			// 1 MB holds 21 RGB tiles of 128 x 128, fewer than 3 rows of 8 across 1024 pixels: the tiles shrink to fit
			string strPath = WriteTiff("wide.tif", 1024, 256, 3, false, (x, y, s) => s == 0 ? x / 4 : s == 1 ? y : 7);
			RasterDataServer rds = new RasterDataServer(strPath, 1, 0, BandTransform.None);
			byte[] rgb = new byte[3];
			Assert.True(rds.InterpolatePixel(200, 1000, InterpMethod.Nearest, rgb));
			Assert.Equal(new byte[] { 250, 200, 7 }, rgb);
			rds.Dispose();
		}

		[Fact]
		public void RasterDataServer_BandTransformsStepOverAFourthSample()
		{
			foreach (bool bTiled in new[] { true, false })
			{
				string strPath = WriteTiff(bTiled ? "rgba.tif" : "rgbas.tif", 300, 256, 4, bTiled, (x, y, s) => s == 0 ? x / 4 : s < 3 ? 10 * s : 255);
				RasterDataServer rds = new RasterDataServer(strPath, 50, 0, bTiled ? BandTransform.Green : BandTransform.LinCombRGB);
				byte v;
				Assert.True(rds.InterpolatePixel(140, 150, InterpMethod.Nearest, out v));
				Assert.Equal(bTiled ? 10 : 19, v);   // G, or 0.3 R + 0.6 G + 0.1 B
				rds.Dispose();
			}
		}

		[Fact]
		public void T2_OvGen_MkOvs_WritesReducedImagesAndWorldFilesBesideTheSource()
		{
			string strPath = WriteTiff("img.tif", 600, 300, 3, true, (x, y, s) => s == 0 ? x / 4 : s == 1 ? y / 4 : 100);
			File.WriteAllLines(Path.Combine(m_strDir, "img.tfw"), new[] { "0.5", "0.1", "0.2", "-0.5", "1000", "2000" });
			Assert.Equal(3, OvGen.MkOvs(strPath, 0));   // 300 -> 150 -> 75 -> 38 rows
			Assert.Equal(new[] { "img.1.tfw", "img.1.tif", "img.2.tfw", "img.2.tif", "img.3.tfw", "img.3.tif", "img.tfw", "img.tif" },
				Directory.GetFiles(m_strDir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));

			RasterDataServer rds = new RasterDataServer(Path.Combine(m_strDir, "img.2.tif"));
			byte[] rgb = new byte[3];
			Assert.False(rds.InterpolatePixel(75, 0, InterpMethod.Nearest, rgb));   // 150 x 75
			Assert.True(rds.InterpolatePixel(70, 140, InterpMethod.Nearest, rgb));
			Assert.Equal(new byte[] { 140, 70, 100 }, rgb);
			rds.Dispose();

			// each level doubles the pixel size and rotation, its origin moves to the centre of the 2 x 2 pixels it covers
			double[] tfw = Raster.Raster.ReadTFW(Path.Combine(m_strDir, "img.3.tfw"));
			double[] expected = { 4, 0.8, 1.6, -4, 1002.45, 1998.6 };
			for (int i = 0; i < 6; i++)
				Assert.Equal(expected[i], tfw[i], 9);
		}

		[Fact]
		public void OvGen_MkOvs_RoundsAveragesZeroesPaddingAndCountsOnlyWhatItMade()
		{
			// no SamplesPerPixel tag (default 1), no world file; 600 x 300 gives an odd number of tiles across, even down
			string strPath = WriteTiff("pan.tif", 600, 300, 1, true, (x, y, s) => 144 + (x & 1), false);
			Assert.Equal(3, OvGen.MkOvs(strPath, 0));
			Assert.False(File.Exists(Path.Combine(m_strDir, "pan.1.tfw")));

			IntPtr tif = TIFF.TIFFOpen(Path.Combine(m_strDir, "pan.1.tif"), "r");
			Assert.NotEqual(IntPtr.Zero, tif);
			byte[] tile = new byte[65536];
			TIFF.TIFFReadTile(tif, tile, 0, 0, 0, 0);
			Assert.Equal(145, tile[0]);   // (144 + 145 + 144 + 145) / 4 = 144.5
			TIFF.TIFFReadTile(tif, tile, 256, 0, 0, 0);   // the last tile: image in columns 0-43 of its 256
			TIFF.TIFFClose(tif);
			Assert.Equal(new[] { 145, 0 }, new int[] { tile[43], tile[128 * 256 + 128] });

			strPath = WriteTiff("two.tif", 256, 256, 2, true, (x, y, s) => 1);   // two samples: no overview is made
			Assert.Equal(0, OvGen.MkOvs(strPath, 0));
			Assert.Equal(0, OvGen.MkOvs(WriteTiff("strips.tif", 600, 300, 1, false, (x, y, s) => 1), 0));   // not in tiles
			Assert.Equal(0, OvGen.MkOvs(WriteFirstTileOnly("cut.tif"), 0));   // the other tiles cannot be read
		}

		// A tiled image of 600 x 300 whose writing stopped after its first tile.
		private string WriteFirstTileOnly(string strName)
		{
			string strPath = Path.Combine(m_strDir, strName);
			IntPtr tif = TIFF.TIFFOpen(strPath, "w");
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_IMAGEWIDTH, 600);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_IMAGELENGTH, 300);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_BITSPERSAMPLE, 8);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)PhotometricType.PHOTOMETRIC_MINISBLACK);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_TILEWIDTH, 256);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_TILELENGTH, 256);
			TIFF.TIFFWriteTile(tif, new byte[65536], 0, 0, 0, 0);
			TIFF.TIFFClose(tif);
			return strPath;
		}

		[Fact]
		public void OvGen_AddInternOVs_EmbedsTheOverviewsOfAFileWithoutSamplesPerPixel()
		{
			string strPath = WriteTiff("pan.tif", 600, 300, 1, true, (x, y, s) => 144 + (x & 1), false);
			Assert.Equal(3, OvGen.MkOvs(strPath, 0));
			OvGen.AddInternOVsFromExternOVs(strPath, Path.Combine(m_strDir, "all.tif"), 0);
			RasterDataServer rds = new RasterDataServer(Path.Combine(m_strDir, "all.tif"));
			rds.ActiveOverview = 2;
			byte v;
			Assert.True(rds.InterpolatePixel(70, 140, InterpMethod.Nearest, out v));
			Assert.Equal(new object[] { (ushort)4, (byte)145 }, new object[] { rds.NumOverviews, v });
			rds.Dispose();
			// the overviews are there, but the image itself lost its tiles after the first
			Assert.Throws<Exception>(() => OvGen.AddInternOVsFromExternOVs(WriteFirstTileOnly("pan.tif"), Path.Combine(m_strDir, "cut.tif"), 0));
		}

		[Fact]
		public void T3_GEOTIFF_WritesAndReadsGeoKeysAndMakesATfw()
		{
			string strPath = Path.Combine(m_strDir, "geo.tif");
			IntPtr tif = GEOTIFF.XTIFFOpen(strPath, "w");
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_IMAGEWIDTH, 4);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_IMAGELENGTH, 4);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_BITSPERSAMPLE, 8);
			TIFF.TIFFSetField(tif, TiffTag.TIFFTAG_PHOTOMETRIC, (int)PhotometricType.PHOTOMETRIC_MINISBLACK);
			TIFF.TIFFSetFieldD(tif, TiffTag.TIFFTAG_GEOPIXELSCALE, 3, new double[] { 2, 2, 0 });
			TIFF.TIFFSetFieldD(tif, TiffTag.TIFFTAG_GEOTIEPOINTS, 6, new double[] { 0, 0, 0, 500000, 4000000, 0 });
			IntPtr gtif = GEOTIFF.GTIFNew(tif);
			GEOTIFF.GTIFKeySet(gtif, GeoKeyType.GTModelTypeGeoKey, TagType.TYPE_SHORT, 1, (short)ModelType.ModelTypeProjected);
			GEOTIFF.GTIFKeySet(gtif, GeoKeyType.GTRasterTypeGeoKey, TagType.TYPE_SHORT, 1, (short)RasterType.RasterPixelIsArea);
			GEOTIFF.GTIFKeySet(gtif, GeoKeyType.ProjectedCSTypeGeoKey, TagType.TYPE_SHORT, 1, (short)PCSType.PCS_WGS84_UTM_zone_17N);
			GEOTIFF.GTIFKeySetASC(gtif, GeoKeyType.GTCitationGeoKey, TagType.TYPE_ASCII, 0, "UTM 17N");
			Assert.Equal(1, GEOTIFF.GTIFWriteKeys(gtif));
			GEOTIFF.GTIFFree(gtif);
			for (uint row = 0; row < 4; row++)
				TIFF.TIFFWriteScanline(tif, new byte[4], row, 0);
			GEOTIFF.XTIFFClose(tif);

			tif = GEOTIFF.XTIFFOpen(strPath, "r");
			gtif = GEOTIFF.GTIFNew(tif);
			short sPcs = 0, sModel = 0;
			Assert.Equal(1, GEOTIFF.GTIFKeyGet(gtif, GeoKeyType.ProjectedCSTypeGeoKey, ref sPcs, 0, 1));
			GEOTIFF.GTIFKeyGet(gtif, GeoKeyType.GTModelTypeGeoKey, ref sModel, 0, 1);
			GEOTIFF.GTIFFree(gtif);
			GEOTIFF.XTIFFClose(tif);
			Assert.Equal(new[] { 32617, 1 }, new int[] { (ushort)sPcs, sModel });

			// the world file gives the centre of the upper-left pixel
			Assert.True(GEOTIFF.CreateTFWFile(strPath, "", true));
			string strTfw = Path.Combine(m_strDir, "geo.tfw"), strOther = Path.Combine(m_strDir, "other.tfw");
			Assert.Equal(new double[] { 2, 0, 0, -2, 500001, 3999999 }, Raster.Raster.ReadTFW(strTfw));
			Assert.True(GEOTIFF.CreateTFWFile(strPath, strOther, true));
			Assert.Equal(File.ReadAllText(strTfw), File.ReadAllText(strOther));
		}
	}
}
