using System;
using System.IO;
using CALTEVO.LASLib;
using Xunit;

namespace CALTEVO.Tests
{
	public class LASTests
	{
		/// <summary>An empty LAS file tagged with the EPSG code, written as WriterManager writes its files.</summary>
		internal static LAS WriteLas(string path, short epsg)
		{
			LASHdr hdr = new LASHdr();
			hdr.auiNumPointsByReturn = new uint[5];
			hdr.byVersionMajor = 1;
			hdr.byVersionMinor = 1;
			hdr.strSystemID = "CALTEVO";
			hdr.strAuthoringSw = "LIDAR1";
			hdr.usHeaderSize = 227;
			hdr.usPointDataRecordLen = 20;
			hdr.dXScale = hdr.dYScale = 0.01;
			hdr.dZScale = 0.001;
			hdr.EPSGCode = epsg;
			hdr.GUID = Guid.NewGuid();
			LAS las = new LAS();
			Assert.True(las.OpenWrite(path));
			las.WriteHeader(hdr);
			las.Close();
			return las;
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
