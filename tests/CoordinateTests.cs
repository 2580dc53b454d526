using System.IO;
using CALTEVO.LASLib;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Server.MO;
using CALTEVO.Repository.Shared;
using ESRI.MapObjects2.Core;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the coordinate transformation part (008) over the ESRI MapObjects stand-in.
	/// </summary>
	public class CoordinateTests
	{
		[Fact]
		public void M1_TransformMOShapeHoriz_GivesTheCoordinatesOfCs2cs()
		{
			string path = Path.GetTempFileName();
			LAS las = LASTests.WriteLas(path, 26717);   // NAD27 / UTM zone 17N
			las.OpenRead(path);
			object moSrc = las.GetMOCS();
			las.Close();
			File.Delete(path);
			GeoCoordSys moWGS84 = new GeoCoordSysClass();
			moWGS84.Type = (GeographicCoordSysConstants)4326;
			GeoTransformation moXfrm = new GeoTransformationClass();   // as GetMOGeoTransformFromGCGeoTransform sets it
			moXfrm.Type = (GeographicTransformationConstants)1173;   // NAD27 to WGS 84 (4)
			moXfrm.Direction = DirectionConstants.moDirectionForward;
			double[] x = { 500000, 321000.5 }, y = { 3873000, 4455000.25 }, z = { 10, 20 };
			Points moPts = new PointsClass();
			moPts.SetPoints(ref x, ref y, ref z, ref z);

			Points moOut = (Points)GCTransformer.TransformMOShapeHoriz(moSrc, moWGS84, moXfrm, moPts);
			moOut.GetPoints(ref x, ref y, ref z, ref z);
			// printf "500000 3873000\n321000.5 4455000.25\n" | cs2cs -f %.9f EPSG:26717 EPSG:4326   (PROJ 9.1.1)
			//   35.001503383 -80.999812370 / 40.228246280 -83.103756338
			double[] cs2cs = { -80.999812370, 35.001503383, -83.103756338, 40.228246280 };
			for (int i = 0; i < 4; i++)
				Assert.Equal(cs2cs[i], (i % 2 == 0 ? x : y)[i / 2], 8);
			Assert.Equal(new double[] { 10, 20 }, z);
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
		}
	}
}
