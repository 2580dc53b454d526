using System;
using System.IO;
using CALTEVO.LASLib;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;
using CALTEVO.Repository.Server.MO;
using CALTEVO.Repository.Shared;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the coordinate transformation part over the ESRI MapObjects stand-in, between coordinate systems of the
	/// repository stand-in (RepositoryServer.xml, IDs 20-29), and LAS reprojection (L4) through it. Expected numbers are PROJ's.
	/// g.gtx, the geoid of WriteGeoid for PROJ: python3 -c "import struct; open('g.gtx','wb').write(struct.pack('>4d2i', 34, -82,
	/// 0.5, 0.5, 5, 5) + b''.join(struct.pack('>f', -30 - 0.4 * r + 0.3 * c * c) for r in range(5) for c in range(5)))"
	/// </summary>
	[Collection("Repository")]
	public class CoordinateTests : IDisposable
	{
		private readonly string m_strCommon = Path.Combine(Path.GetTempPath(), "pvcrd_" + Guid.NewGuid().ToString("N"));
		private IGCCredentials m_creds;
		private IGCProject m_project;
		private IGCCoordinateSystemsCollection m_systems;

		public CoordinateTests(RepositoryServerFixture server)
		{
			IGCUtility util = GCRepository.GetIGCUtility();
			m_creds = util.EstablishCredentials("analyst", System.Environment.MachineName);
			m_project = util.OpenProject(1);
			m_systems = GCRepository.GetIGCCoordinateSystemsCollection(m_creds);
			WriteGeoid(Path.Combine(m_strCommon, "geoid"));
		}

		public void Dispose()
		{
			Directory.Delete(m_strCommon, true);
		}

		/// <summary>Geoid heights N = -30 - 0.4 row + 0.3 col² (metres) on 5 x 5 posts 30' apart from 34 N, 82 W (rows from the south).</summary>
		private static void WriteGeoid(string strFolder)
		{
			Directory.CreateDirectory(strFolder);
			GeoidInfo gi = new GeoidInfo();
			gi.Filename = "test.bin";
			gi.LatInterval = gi.LonInterval = 30;
			gi.IntervalUnits = GeoidInfo.GeographicUnits.Minutes;
			gi.StartLat = 34;
			gi.EndLat = 36;
			gi.StartLon = -82;
			gi.EndLon = -80;
			gi.RowMajor = true;
			gi.SaveToXMLFile(Path.Combine(strFolder, "test.xml"));
			using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(strFolder, gi.Filename))))
				for (int r = 0; r < 5; r++)
					for (int c = 0; c < 5; c++)
						w.Write((float)(-30 - 0.4 * r + 0.3 * c * c));
		}

		/// <summary>The transformer between two coordinate systems of the repository, as a program makes it.</summary>
		private GCTransformer Transformer(int nSrcID, int nTgtID)
		{
			return new GCTransformer(m_creds, m_project, m_systems.FindByID(nSrcID), m_systems.FindByID(nTgtID), m_strCommon, false);
		}

		private static void AssertNear(double[] expected, double[] actual, double dTol)
		{
			Assert.Equal(expected.Length, actual.Length);
			for (int i = 0; i < expected.Length; i++)
				Assert.InRange(actual[i], expected[i] - dTol, expected[i] + dTol);
		}

		/// <summary>Transforms the points (in place) and compares them with the expected x, y, z of each point.</summary>
		private static void AssertTransforms(GCTransformer t, bool bFwd, double[] x, double[] y, double[] z, double[] expected, double dTol)
		{
			Assert.True(t.TransformPoints(ref x, ref y, ref z, bFwd));
			double[] actual = new double[3 * x.Length];
			for (int i = 0; i < actual.Length; i++)
				actual[i] = (i % 3 == 0 ? x : i % 3 == 1 ? y : z)[i / 3];
			AssertNear(expected, actual, dTol);
		}

		[Fact]
		public void M1_GCTransformer_TransformsBetweenRepositorySystemsAsPROJ()
		{
			// NAD27 / UTM 17N, NAVD88 heights on the test geoid in metres -> WGS 84 / UTM 17N, ellipsoid heights in US feet,
			// with the project's datum transformation NAD27 -> WGS 84 (EPSG:1173, -8 160 176), and back
			// printf "500000 3873000 0\n460000.5 3900000.25 0\n" | cs2cs -f %.6f +proj=utm +zone=17 +ellps=clrk66 +towgs84=-8,160,176
			//   +to +proj=utm +zone=17 +datum=WGS84   (heights 0: the horizontal part leaves heights aside); the same to
			//   +proj=longlat +datum=WGS84 with -f %.9f gives -80.999812370 35.001503383 / -81.439465761 35.244175191, then
			// printf -- "-80.999812370 35.001503383 100\n-81.439465761 35.244175191 250.5\n" | cs2cs -f %.6f +proj=longlat +datum=WGS84
			//   +geoidgrids=g.gtx +to +proj=longlat +datum=WGS84 +vunits=us-ft
			GCTransformer t = Transformer(20, 21);
			double[] x = { 500000, 460000.5 }, y = { 3873000, 3900000.25 }, z = { 100, 250.5 };
			AssertTransforms(t, true, x, y, z, new[] { 500017.121259, 3873209.783995, 230.968566, 460017.382157, 3900210.196459, 721.49994 }, 1e-5);
			// back within 0.1 mm: the datum shifts of the ESRI stand-in take heights as 0 both ways
			AssertTransforms(t, false, x, y, z, new[] { 500000, 3873000, 100, 460000.5, 3900000.25, 250.5 }, 1e-3);
		}

		[Fact]
		public void GCTransformer_ShiftsDatumsAsTheProjectDefines()
		{
			// OSGB 1936 / British National Grid -> WGS 84 with the project's custom position vector transformation
			// printf "530000 180000 0\n326000 774000 0\n" | cs2cs -f %.9f +proj=tmerc +lat_0=49 +lon_0=-2 +k=0.9996012717 +x_0=400000
			//   +y_0=-100000 +ellps=airy +towgs84=446.448,-125.157,542.06,0.15,0.247,0.842,-20.489 +to +proj=longlat +datum=WGS84
			AssertTransforms(Transformer(27, 28), true, new double[] { 530000, 326000 }, new double[] { 180000, 774000 }, new double[2],
				new[] { -0.12835394, 51.503990828, 0, -3.21494247, 56.851516536, 0 }, 1e-9);
			// OSGB 1936 -> NAD83: the project defines no transformation
			Assert.Contains("No datum tranforms defined", Assert.Throws<GCRepositoryException>(() => Transformer(27, 22)).Message);
		}

		[Fact]
		public void GCTransformer_TakesGeocentricInputToGeoidHeights_WithinTheGeoid()
		{
			// printf "797268.4945 -5150041.1608 3665167.3201\n857367.9341 -5178939.8603 3610543.1875\n" | cs2cs -f %.6f
			//   +proj=geocent +datum=WGS84 +to +proj=utm +zone=17 +datum=WGS84 +geoidgrids=g.gtx
			//   (within 4 mm: GCTransformer's own ECEF conversion takes the WGS 84 semi-minor axis as 6356752.31 m)
			GCTransformer t = Transformer(25, 26);
			double[] x = { 797268.4945, 857367.9341 }, y = { -5150041.1608, -5178939.8603 }, zEcf = { 3665167.3201, 3610543.1875 };
			AssertTransforms(t, true, x, y, zEcf, new[] { 481816.516726, 3906331.087733, 180.200035, 536633.484477, 3839847.824923, 8.159991 }, 5e-3);
			// and back to earth-centred coordinates
			AssertTransforms(t, false, x, y, zEcf, new[] { 797268.4945, -5150041.1608, 3665167.3201, 857367.9341, -5178939.8603, 3610543.1875 }, 5e-3);
			// a point north of the grid's last row
			double[] z = { 0, 0 };
			Assert.Throws<GCRepositoryException>(() => new Geoid(Path.Combine(m_strCommon, "geoid")).Adjust(new[] { -81.0, -81.0 }, new[] { 35.0, 36.01 }, ref z, 1, false));
		}

		[Fact]
		public void GCTransformer_AdjustsLocallyIntoTheSystemThatHasTheAdjustment()
		{
			// NAD83 / UTM 17N -> the same with translate 1000 -2000 10, scale 1.5 1.5 1, rotation 30 degrees about Z; and back into it
			// printf "500000 3873000 100\n321000.5 4455000.25 20\n" | cct -d 6 +proj=affine +xoff=1000 +yoff=-2000 +zoff=10
			//   +s11=1.299038105676658 +s12=-0.75 +s21=0.75 +s22=1.299038105676658 +s33=1
			double[] cct = { -2254230.947162, 5404174.583286, 110, -2923258.306059, 6025965.460549, 30 };
			AssertTransforms(Transformer(22, 29), true, new[] { 500000, 321000.5 }, new[] { 3873000, 4455000.25 }, new double[] { 100, 20 }, cct, 1e-6);
			AssertTransforms(Transformer(29, 22), false, new[] { 500000, 321000.5 }, new[] { 3873000, 4455000.25 }, new double[] { 100, 20 }, cct, 1e-6);
		}

		/// <summary>LASTests.WriteTiledLas's file (NAD83 / UTM 17N, repository system 22) reprojected into the system nTgtID.</summary>
		private LAS Reproject(int nTgtID)
		{
			LASReprojector rep = new LASReprojector();
			rep.strInFile = Path.Combine(m_strCommon, "in.las");
			rep.strOutFile = Path.Combine(m_strCommon, nTgtID + ".las");
			rep.gcTransformer = Transformer(22, nTgtID);
			LASTests.WriteTiledLas(rep.strInFile);
			rep.Run();
			LAS las = new LAS();
			las.OpenRead(rep.strOutFile);
			return las;
		}

		[Fact]
		public void L4_LASReprojector_WritesTheFileInTheTargetSystem()
		{
			LAS las = Reproject(23);   // NAD83 geographic
			Assert.Equal((short)4269, las.Header.EPSGCode);
			Assert.Null(las.TileLayoutInfo);   // the UTM tiles are no tiles in longitude/latitude
			AbstractLasPointReader r = new AbstractLasPointReader(las, 10);
			Assert.Equal(3, r.ReadPoints());
			// printf "500001 4000009\n500005 4000003\n500015 4000002\n" | cs2cs -f %.9f EPSG:26917 EPSG:4269   (latitude first)
			double[] cs2cs = { -80.999988884, 36.144799241, -80.999944421, 36.144745147, -80.999833264, 36.144736131 };
			for (int i = 0; i < 3; i++)
				AssertNear(new[] { cs2cs[2 * i], cs2cs[2 * i + 1], new[] { 101.234, 100, 99.5 }[i] }, LASTests.World(r, i), 1e-7);
			las.Close();
		}

		[Fact]
		public void LASReprojector_KeepsTheTileGridWhereTheHorizontalCoordinatesStay()
		{
			LAS las = Reproject(24);   // the same horizontal system, heights in US feet: 99.5 m = 326.4429 ft
			Assert.Equal((short)26917, las.Header.EPSGCode);
			AbstractTiledLasPointReader tiles = new AbstractTiledLasPointReader(las);
			DRect d = tiles.GetFootprintForTile(1);
			Assert.Equal(new double[] { 500010, 500020, 4000010, 4000000 }, new[] { d.left, d.right, d.top, d.bottom });
			Assert.Equal(1, tiles.ReadTiles(1, 1));
			AssertNear(new[] { 500015, 4000002, 326.4429 }, LASTests.World(tiles, 0), 1e-3);
			las.Close();
		}

		[Fact]
		public void M2_IntersectPolys_TellsOverlapFromMereBoxOverlap()
		{
			GCPointsCollection triangle = GeometryTests.Poly(0, 0, 10, 0, 0, 10);
			GCPointsCollection inside = GeometryTests.Poly(2, 2, 2, 4, 4, 4, 4, 2);
			GCPointsCollection beyondHypotenuse = GeometryTests.Poly(6, 6, 6, 9, 9, 9, 9, 6);
			IntersectPolys ip = new IntersectPolys(new IGCPointsCollection[] { triangle, inside, beyondHypotenuse }, 0.01);
			ip.SetPolygon(triangle);
			Assert.True(ip.Intersects(inside));
			Assert.False(ip.Intersects(beyondHypotenuse));
			Assert.True(ip.Intersects(inside));
			Assert.False(ip.Intersects(GeometryTests.Poly(20, 20, 20, 30, 30, 30)));
		}

		[Fact]
		public void IntersectPolys_GetRectSnapsToThePrecisionSoAProjectAtTheLimitIsCovered()
		{
			// 2147483.6 wide at 1 mm: the extent is 2147483.645 wide, so the corner may move by less than 0.0225
			GCPointsCollection project = GeometryTests.Poly(0.9, 0, 2147484.5, 0, 2147484.5, 10, 0.9, 10);
			IntersectPolys ip = new IntersectPolys(null, 0.001);
			ESRI.MapObjects2.Core.Rectangle r = ip.GetRect(new IGCPointsCollection[] { project }, 0.001);
			Assert.InRange(r.Left, 0.8775 - 0.001, 0.9);
			Assert.True(r.Right >= 2147484.5);
		}

		[Fact]
		public void M3_VertCSConverter_MapsGCAndLeicaLPSNames()
		{
			VertCSConverter conv = new VertCSConverter();
			string strDatum, strUnit, strFile;
			Assert.True(conv.GC2LPS(new GCVerticalSystemIO("NAVD88 - Geoid03 (Feet)", "", "Geoid03",
				(int)GCVerticalCoordinateSystemType.Orthometric, "Foot_US", 0.3048006, "NAD83", null), out strDatum, out strUnit));
			Assert.Equal(new[] { "NAVD 88 (CONTUS) (GEOID03)", "feet" }, new[] { strDatum, strUnit });
			Assert.False(conv.GC2LPS(new GCVerticalSystemIO("Local", "", "", (int)GCVerticalCoordinateSystemType.Unknown,
				"Meter", 1, "", null), out strDatum, out strUnit));

			string strCommon = Path.Combine(Path.GetTempPath(), "common");
			conv.LPS2GC("NAVD 88 (CONTUS) (GEOID03)", "feet", strCommon, out strFile);
			Assert.Equal(Path.Combine(strCommon, "Coordinate Systems", "Vertical", "Orthometric", "NAVD88", "NAVD88 - Geoid03 (Feet).xml"), strFile);
			conv.LPS2GC("WGS 84", "international_feet", strCommon, out strFile);
			Assert.EndsWith(Path.Combine("Ellipsoid", "Ellipsoid (Intl Feet).xml"), strFile);
			conv.LPS2GC("WGS 84", "cubits", strCommon, out strFile);
			Assert.EndsWith(Path.Combine("Vertical", "Unspecified.xml"), strFile);

			string strLeica = Path.Combine(m_strCommon, "Coordinate Systems", "Vertical", "Custom", "Leica", "GRS 1980", "NAVD 88$Geoid03");
			Directory.CreateDirectory(strLeica);
			File.WriteAllText(Path.Combine(strLeica, "NAVD88 (feet).xml"), "");
			Assert.Equal(Path.Combine(strLeica, "NAVD88 (feet).xml"), VertCSConverter.GetLeicaVCSFile(m_strCommon, "GRS 1980", "NAVD 88/Geoid03", "us_survey_feet"));
		}
	}
}
