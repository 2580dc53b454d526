using System;
using System.IO;
using CALTEVO.LASLib;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the LAS library on LAS files the tests write through the library itself into a temp folder.
	/// </summary>
	public class LASTests : IDisposable
	{
		private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "pvlas_" + Guid.NewGuid().ToString("N"));

		public LASTests()
		{
			Directory.CreateDirectory(m_strDir);
		}

		public void Dispose()
		{
			Directory.Delete(m_strDir, true);
		}

		/// <summary>A LAS 1.1 header as WriterManager makes it (scale 0.01 / 0.001, no offsets).</summary>
		internal static LASHdr Hdr(short epsg, byte format)
		{
			LASHdr hdr = new LASHdr();
			hdr.auiNumPointsByReturn = new uint[5];
			hdr.byVersionMajor = 1;
			hdr.byVersionMinor = 1;
			hdr.strSystemID = "CALTEVO";
			hdr.strAuthoringSw = "LIDAR1";
			hdr.usHeaderSize = 227;
			hdr.byPointDataFormatID = format;
			hdr.usPointDataRecordLen = (ushort)(format == 0 ? 20 : 28);
			hdr.dXScale = hdr.dYScale = 0.01;
			hdr.dZScale = 0.001;
			hdr.EPSGCode = epsg;
			hdr.GUID = Guid.NewGuid();
			return hdr;
		}

		/// <summary>An empty LAS file tagged with the EPSG code, written as WriterManager writes its files.</summary>
		internal static LAS WriteLas(string path, short epsg)
		{
			LAS las = new LAS();
			Assert.True(las.OpenWrite(path));
			las.WriteHeader(Hdr(epsg, 0));
			las.Close();
			return las;
		}

		/// <summary>Writes the points through a LASBufferedWriter (which sets the count, returns and bounds) into a new file.</summary>
		private string WriteLas(string strName, LASHdr hdr, params LASPointFormat1[] pts)
		{
			string strPath = Path.Combine(m_strDir, strName);
			LAS las = new LAS();
			las.OpenWrite(strPath);
			las.WriteHeader(hdr);
			LASBufferedWriter w = new LASBufferedWriter(strPath);
			w.Init(las, 0, 4096, hdr.byPointDataFormatID);
			foreach (LASPointFormat1 pt in pts)
				w.AddToBuffer(pt);
			w.Close();
			return strPath;
		}

		private static LASPointFormat1 Pt(int x, int y, int z, double t = 0)
		{
			LASPointFormat1 pt = new LASPointFormat1();
			pt.X = x;
			pt.Y = y;
			pt.Z = z;
			pt.RetDirEdgeInfo = 0x09;   // return 1 of 1
			pt.Classification = 2;
			pt.GPSTime = t;
			return pt;
		}

		internal static double[] World(AbstractLasPointReader r, int i)
		{
			AbstractLidarPointTSXYZCIRU pt = new AbstractLidarPointTSXYZCIRU();
			r.GetPoint(i, ref pt);
			return new double[] { pt.X, pt.Y, pt.Z };
		}

		/// <summary>
		/// A LAS file in EPSG:26917 of two 10 m tiles side by side, grid origin (0, 1000) in file units; scale 0.01 / 0.001,
		/// offsets 500000, 4000000, 100; points (500001, 4000009, 101.234), (500005, 4000003, 100) | (500015, 4000002, 99.5).
		/// </summary>
		internal static void WriteTiledLas(string strPath)
		{
			LASHdr hdr = Hdr(26917, 0);
			hdr.dXOffset = 500000;
			hdr.dYOffset = 4000000;
			hdr.dZOffset = 100;
			hdr.uiNumPointRecords = 3;
			LASTileInfo ti = new LASTileInfo();
			ti.uiTileSizeX = ti.uiTileSizeY = 1000;
			ti.iGridOriginY = 1000;
			ti.usTileCols = 2;
			ti.usTileRows = 1;
			ti.tlo = new LASTileInfo.TileLengthOffset[2];
			ti.tlo[0] = new LASTileInfo.TileLengthOffset { offset = 0, length = 2 };
			ti.tlo[1] = new LASTileInfo.TileLengthOffset { offset = 40, length = 1 };
			LAS las = new LAS();
			las.OpenWrite(strPath);
			las.WriteHeader(hdr, ti);
			LASPointFormat0[] pts = new LASPointFormat0[3];
			int[] xyz = { 100, 900, 1234, 500, 300, 0, 1500, 200, -500 };
			for (int i = 0; i < 3; i++)
			{
				pts[i].X = xyz[3 * i];
				pts[i].Y = xyz[3 * i + 1];
				pts[i].Z = xyz[3 * i + 2];
			}
			Assert.Equal(3, las.WritePoints(pts, 3));
			las.Close();
		}

		[Fact]
		public void L1_LAS_ReadsWholeByTilesAndByAreaInWorldCoordinates()
		{
			string strPath = Path.Combine(m_strDir, "tiled.las");
			WriteTiledLas(strPath);
			LAS las = new LAS();
			las.OpenRead(strPath);
			AbstractLasPointReader whole = new AbstractLasPointReader(las, 10);
			Assert.Equal(3, whole.ReadPoints());
			Assert.Equal(new[] { 500001, 4000009, 101.234 }, World(whole, 0));
			Assert.Equal(new[] { 500015, 4000002, 99.5 }, World(whole, 2));

			AbstractTiledLasPointReader tiles = new AbstractTiledLasPointReader(las);
			Assert.Equal(2, tiles.NumberOfTiles);
			Assert.Equal(1, tiles.ReadTiles(1, 1));
			Assert.Equal(new[] { 500015, 4000002, 99.5 }, World(tiles, 0));
			DRect d = tiles.GetFootprintForTile(1);
			Assert.Equal(new double[] { 500010, 500020, 4000010, 4000000 }, new[] { d.left, d.right, d.top, d.bottom });

			// x 500002..500016, y 4000010 (north)..4000002: the first point is west of it, the other two inside
			SpatialLASTileReader area = new SpatialLASTileReader();
			area.Begin(las, 500002, 500016, 4000010, 4000002);
			double[] ax = new double[0], ay = new double[0], az = new double[0];
			Assert.Equal(1, area.GetNext(ref ax, ref ay, ref az));
			Assert.Equal(new[] { 500005, 4000003, 100.0 }, new[] { ax[0], ay[0], az[0] });
			Assert.Equal(1, area.GetNext(ref ax, ref ay, ref az));
			Assert.Equal(new[] { 500015, 4000002, 99.5 }, new[] { ax[0], ay[0], az[0] });
			Assert.True(area.Done);
			las.Close();
		}

		[Fact]
		public void L2_WriterManager_WritesFilesThatReadBackWithTheirHeaderAndPoints()
		{
			Guid guid = Guid.NewGuid();
			string strSeg1 = Path.Combine(m_strDir, "seg1.las"), strSeg2 = Path.Combine(m_strDir, "seg2.las");
			WriterManager wm = new WriterManager(26917, guid);
			wm.Add(1, strSeg1);
			wm.Add(2, strSeg2);
			LASPointFormat0[] pts = new LASPointFormat0[3];
			for (int i = 0; i < 3; i++)
			{
				pts[i].X = 50000000 + 150 * i;
				pts[i].Y = 400000000 - 70 * i;
				pts[i].Z = 12345 * i;
				pts[i].I = (ushort)(100 + i);
				pts[i].RetDirEdgeInfo = (byte)(0x10 | i);   // of 2 returns: last (0), first, second
				pts[i].Classification = 2;
				pts[i].UserBitField = 7;
				wm.GetWriter(1).AddToBuffer(pts[i]);
			}
			wm.GetWriter(2);   // opened, but no points: its file is deleted on close
			wm.CloseAll();
			Assert.False(File.Exists(strSeg2));

			LAS las = new LAS();
			las.OpenRead(strSeg1);
			LASHdr hdr = las.Header;
			Assert.Equal(new object[] { "LASF", guid, (byte)1, (byte)1, "CALTEVO", "LIDAR1", (ushort)227, (byte)0, (ushort)20, 3u, (short)26917 },
				new object[] { hdr.strFileSignature, hdr.GUID, hdr.byVersionMajor, hdr.byVersionMinor, hdr.strSystemID, hdr.strAuthoringSw,
					hdr.usHeaderSize, hdr.byPointDataFormatID, hdr.usPointDataRecordLen, hdr.uiNumPointRecords, hdr.EPSGCode });
			Assert.Equal(new uint[] { 2, 1, 0, 0, 0 }, hdr.auiNumPointsByReturn);
			Assert.Equal(new[] { 0.01, 0.01, 0.001, 0, 0, 0 }, new[] { hdr.dXScale, hdr.dYScale, hdr.dZScale, hdr.dXOffset, hdr.dYOffset, hdr.dZOffset });
			Assert.Equal(new[] { 500000, 500003, 3999998.6, 4000000, 0, 24.69 }, new[] { hdr.dMinX, hdr.dMaxX, hdr.dMinY, hdr.dMaxY, hdr.dMinZ, hdr.dMaxZ });
			Assert.Equal(new[] { "LASF_Projection/34735", "CALTEVO/4" }, Array.ConvertAll(las.HeaderVLRs, v => v.strUserID + "/" + v.usRecordID));
			Assert.InRange(DateTime.UtcNow - las.m_dateTime, TimeSpan.Zero, TimeSpan.FromMinutes(1));

			AbstractLasPointReader r = new AbstractLasPointReader(las, 10);
			Assert.Equal(3, r.ReadPoints());
			LASPointFormat1 pt = new LASPointFormat1();
			pts[0].RetDirEdgeInfo++;   // a last return numbered 0 is written as return 1
			for (int i = 0; i < 3; i++)
			{
				r.GetPoint(i, ref pt);
				Assert.Equal(new object[] { pts[i].X, pts[i].Y, pts[i].Z, pts[i].I, pts[i].RetDirEdgeInfo, pts[i].Classification, pts[i].UserBitField },
					new object[] { pt.X, pt.Y, pt.Z, pt.I, pt.RetDirEdgeInfo, pt.Classification, pt.UserBitField });
			}
			Assert.Equal(0, r.ReadPoints());
			las.Close();
		}

		[Fact]
		public void LASBufferedWriter_ConvertsBetweenPointFormats0And1()
		{
			// a format 1 point in a format 0 file loses its GPS time; a format 0 point in a format 1 file gets time 0
			string strPath = WriteLas("f0.las", Hdr(0, 0), Pt(1, 2, 3, 1.5), Pt(4, 5, 6, 2.5));
			LAS las = new LAS();
			las.OpenWrite(Path.Combine(m_strDir, "f1.las"));
			las.WriteHeader(Hdr(0, 1));
			LASBufferedWriter w = new LASBufferedWriter(las.Filename);
			w.Init(las, 0, 1, 1);   // a buffer of one point: the second goes where the first was
			w.AddToBuffer(Pt(4, 5, 6, 2.5));
			LASPointFormat0 p0 = new LASPointFormat0();
			p0.X = 7;
			p0.RetDirEdgeInfo = 1;
			w.AddToBuffer(p0);
			w.Close();
			foreach (string strFile in new[] { strPath, Path.Combine(m_strDir, "f1.las") })
			{
				las.OpenRead(strFile);
				Assert.Equal(2 * las.Header.usPointDataRecordLen + las.Header.uiOffsetToData, new FileInfo(strFile).Length);
				AbstractLasPointReader r = new AbstractLasPointReader(las, 10);
				Assert.Equal(2, r.ReadPoints());
				LASPointFormat1 pt = new LASPointFormat1();
				r.GetPoint(1, ref pt);
				Assert.Equal(strFile == strPath ? new object[] { 4, 5, 6, 0.0 } : new object[] { 7, 0, 0, 0.0 }, new object[] { pt.X, pt.Y, pt.Z, pt.GPSTime });
				las.Close();
			}
		}

		[Fact]
		public void LAS_ReadsPointCountRecordsOfTheRecordLength()
		{
			// a format 1 file with 6 extra bytes a record (record length 34) and 10 bytes after the points
			string strPath = WriteLas("extra.las", Hdr(0, 1), Pt(0, 0, 0), Pt(0, 0, 0));
			LAS las = new LAS();
			las.OpenRead(strPath);
			uint uiOffset = las.Header.uiOffsetToData;
			las.Close();
			using (FileStream fs = new FileStream(strPath, FileMode.Open))
			{
				BinaryWriter bw = new BinaryWriter(fs);
				fs.Position = 105;
				bw.Write((ushort)34);
				fs.Position = uiOffset;
				for (int i = 1; i <= 2; i++)
				{
					foreach (int n in new[] { i, 10 * i, 100 * i, 0x02090000 + i, 0 })   // X Y Z, I, return bits 0x09, class 2, ...
						bw.Write(n);
					bw.Write(i + 0.25);
					bw.Write(new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff });
				}
				bw.Write(new byte[10]);
			}
			las.OpenRead(strPath);
			AbstractLasPointReader r = new AbstractLasPointReader(las, 10);
			Assert.Equal(2, r.ReadPoints());
			LASPointFormat1 pt = new LASPointFormat1();
			r.GetPoint(1, ref pt);
			Assert.Equal(new object[] { 2, 20, 200, (ushort)2, (byte)2, 2.25 }, new object[] { pt.X, pt.Y, pt.Z, pt.I, pt.Classification, pt.GPSTime });
			Assert.Equal(0, r.ReadPoints());
			LASPointFormat1[] back = new LASPointFormat1[5];
			Assert.Equal(1, las.ReadPoints(1, back, 5));
			Assert.Equal(2.25, back[0].GPSTime);
			las.Close();
		}

		[Fact]
		public void LAS_WriteHeaderSaysTheHeaderSizeAndRecordLengthItWrites()
		{
			// the header of a LAS 1.3 file with extra bytes, copied as LASTiler and LASReprojector copy their input's
			LASHdr hdr = Hdr(26917, 1);
			hdr.byVersionMinor = 3;
			hdr.usHeaderSize = 235;
			hdr.usPointDataRecordLen = 34;
			string strPath = WriteLas("copy.las", hdr, Pt(1, 2, 3, 4.5));
			LAS las = new LAS();
			las.OpenRead(strPath);
			Assert.Equal(new object[] { (ushort)227, (ushort)28, (short)26917, 2 }, new object[] { las.Header.usHeaderSize, las.Header.usPointDataRecordLen, las.Header.EPSGCode, las.HeaderVLRs.Length });
			AbstractLasPointReader r = new AbstractLasPointReader(las, 10);
			Assert.Equal(1, r.ReadPoints());
			LASPointFormat1 pt = new LASPointFormat1();
			r.GetPoint(0, ref pt);
			Assert.Equal(4.5, pt.GPSTime);
			las.Close();
		}

		[Fact]
		public void L3_LASTiler_OrdersThePointsIntoTheTilesOfItsIndex()
		{
			// 160 x 160 points 1 m apart, in rows: spacing 1 m, so tiles of 128 m, 2 x 2 of them
			LASPointFormat1[] pts = new LASPointFormat1[160 * 160];
			for (int i = 0; i < pts.Length; i++)
			{
				pts[i] = Pt(50000000 + 100 * (i % 160), 400000000 + 100 * (i / 160), i);
				pts[i].I = (ushort)(i % 2);
			}
			string strIn = WriteLas("in.las", Hdr(26917, 0), pts), strOut = Path.Combine(m_strDir, "out.las");
			File.WriteAllBytes(strOut, new byte[0]);
			uint nPts;
			double dMaxDensity;
			uint[] auiIHist;
			Assert.True(new LASTiler(strIn, strOut, 0, 10).Tile(out nPts, out dMaxDensity, out auiIHist));
			Assert.Equal(new object[] { 25600u, 1.0, 12800u }, new object[] { nPts, dMaxDensity, auiIHist[1] });

			LAS lasIn = new LAS(), las = new LAS();
			lasIn.OpenRead(strIn);
			las.OpenRead(strOut);
			Assert.Equal(new object[] { lasIn.Header.uiNumPointRecords, lasIn.Header.dMinX, lasIn.Header.dMaxY, (short)26917, "LIDAR1 tiled" },
				new object[] { las.Header.uiNumPointRecords, las.Header.dMinX, las.Header.dMaxY, las.Header.EPSGCode, las.Header.strAuthoringSw });
			lasIn.Close();
			LASTileInfo ti = las.TileLayoutInfo;
			Assert.Equal(new object[] { (ushort)2, (ushort)2, 12800u, 49999999, 400015901 },
				new object[] { ti.usTileCols, ti.usTileRows, ti.uiTileSizeX, ti.iGridOriginX, ti.iGridOriginY });
			AbstractTiledLasPointReader r = new AbstractTiledLasPointReader(las);
			int[] anCounts = new int[4];
			for (uint t = 0; t < 4; t++)
			{
				anCounts[t] = r.ReadTiles(t, 1);
				DRect d = r.GetFootprintForTile(t);
				for (int i = 0; i < anCounts[t]; i++)
				{
					double[] xyz = World(r, i);
					Assert.True(xyz[0] >= d.left && xyz[0] < d.right && xyz[1] <= d.top && xyz[1] > d.bottom, "tile " + t + ": " + xyz[0] + ", " + xyz[1]);
				}
			}
			Assert.Equal(new[] { 128 * 128, 32 * 128, 128 * 32, 32 * 32 }, anCounts);   // the north-west tile first
			las.Close();
		}

		[Fact]
		public void L5_GeneratePRJFromMOCS_WritesTheCoordinateSystemOfTheGeoKeys()
		{
			string path = Path.GetTempFileName(), prj = Path.ChangeExtension(path, ".prj");
			LAS las = WriteLas(path, 26917);
			las.OpenRead(path);
			Assert.True(las.GeneratePRJFromMOCS(prj));
			las.Close();
			string text = File.ReadAllText(prj);
			Assert.StartsWith("PROJCS[\"NAD_1983_UTM_Zone_17N\",GEOGCS[\"GCS_North_American_1983\"", text);
			Assert.Contains("PARAMETER[\"Central_Meridian\",-81.0]", text);

			// keys of another writer: ProjLinearUnitsGeoKey (3076) = US survey foot in place of the model type key
			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				fs.Position = 227 + 54 + 8;
				fs.Write(new byte[] { 0x04, 0x0c, 0, 0, 1, 0, 0x2b, 0x23 }, 0, 8);
			}
			las.OpenRead(path);
			Assert.True(las.GeneratePRJFromMOCS(prj));
			las.Close();
			text = File.ReadAllText(prj);
			Assert.StartsWith("PROJCS[\"PCS_NAD83_UTM_zone_17N_SF\"", text);
			Assert.Contains("PARAMETER[\"False_Easting\",1640416.66666", text);
			File.Delete(path);
			File.Delete(prj);
		}

		[Fact]
		public void LASPointIO_WritesAndReadsPointRecordsAfterTheHeader()
		{
			string path = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(path, new byte[100]);
				LASPointFormat1[] pts = new LASPointFormat1[3];
				for (int i = 0; i < 3; i++)
				{
					pts[i].X = i + 1;
					pts[i].Classification = (byte)(i + 2);
					pts[i].GPSTime = i * 0.5;
				}
				LASPointWriter w = new LASPointWriter();
				Assert.True(w.Open(path, 100));
				Assert.Equal(3, w.Write(pts, 3));
				Assert.True(w.Close());
				Assert.Equal(100 + 3 * 28, new FileInfo(path).Length);

				LASPointReader r = new LASPointReader();
				Assert.True(r.Open(path, 100, 1));
				Assert.True(r.Seek(1, SeekOrigin.Begin));
				LASPointFormat1[] back = new LASPointFormat1[5];
				Assert.Equal(2, r.Read(back, 5));   // only two records are left after the first
				Assert.Equal(new object[] { 2, (byte)3, 0.5, 3 }, new object[] { back[0].X, back[0].Classification, back[0].GPSTime, back[1].X });
				Assert.True(r.Close());
			}
			finally
			{
				File.Delete(path);
			}
			Exception ex = Assert.ThrowsAny<Exception>(() => new LASPointReader().Open(path, 0, 0));
			Assert.Contains("Attempting to open file for read", ex.Message);
		}

		[Fact]
		public void LASHdr_EPSGCodeKeepsOnlyKnownCoordinateSystems()
		{
			LASHdr hdr = new LASHdr();
			foreach (short code in new short[] { 26917, 32617, 2264, 4326 })
			{
				hdr.EPSGCode = code;
				Assert.Equal(code, hdr.EPSGCode);
			}
			hdr.EPSGCode = 1234;
			Assert.Equal(0, hdr.EPSGCode);
		}
	}
}
