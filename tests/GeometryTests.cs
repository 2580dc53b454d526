using System;
using System.Collections;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
using QuaneRex.Geometry;
using QuaneRex.qtreeLib;
using Xunit;

namespace CALTEVO.Tests
{
	public class GeometryTests
	{
		internal static GCPointsCollection Poly(params double[] xy)
		{
			GCPointsCollection p = new GCPointsCollection();
			for (int i = 0; i < xy.Length; i += 2)
				p.Add(new GCSinglePoint(xy[i], xy[i + 1], 0));
			return p;
		}

		static double Area(IGCPointsCollection p)
		{
			double a = 0;
			for (int i = 0; i < p.Count; i++)
				a += GeomUtil.Area2(p[0], p[i], p[GeomUtil.NextIndex(i, p.Count)]);
			return Math.Abs(a) / 2;
		}

		[Fact]
		public void G1_PolyClipper_ClipsOverlappingSquaresToTheirIntersection()
		{
			PolyClipper pc = new PolyClipper();
			pc.ClipPolygon(Poly(0, 0, 0, 10, 10, 10, 10, 0), 0, Poly(5, 5, 5, 15, 15, 15, 15, 5), 0, 1e-9, false);
			IGCPointsCollection r = (IGCPointsCollection)Assert.Single(pc.m_clippedPolys);
			Assert.Equal(25.0, Area(r), 6);
			Assert.Equal(new double[] { 5, 10, 5, 10 }, new double[] { r.XMin, r.XMax, r.YMin, r.YMax });
		}

		[Fact]
		public void PolyClipper_ContainedRingComesBackWholeAndDisjointRingsGiveNothing()
		{
			PolyClipper pc = new PolyClipper();
			GCPointsCollection inner = Poly(2, 2, 2, 4, 4, 4, 4, 2);
			pc.ClipPolygon(Poly(0, 0, 0, 10, 10, 10, 10, 0), 0, inner, 0, 1e-9, false);
			Assert.Same(inner, Assert.Single(pc.m_clippedPolys));
			pc.ClipPolygon(Poly(0, 0, 0, 1, 1, 1, 1, 0), 0, Poly(5, 5, 5, 6, 6, 6, 6, 5), 0, 1e-9, false);
			Assert.Empty(pc.m_clippedPolys);
		}

		[Fact]
		public void G2_PolyMABR_HullAndMinimumRectangleOfADiamond()
		{
			MABR.Point2d[] pts = { new MABR.Point2d(0, -1), new MABR.Point2d(0.2, 0.1), new MABR.Point2d(1, 0),
				new MABR.Point2d(0, 0), new MABR.Point2d(0, 1), new MABR.Point2d(-1, 0) };
			ArrayList hull = MABR.ComputeConvexHull(pts, null);
			Assert.Equal(4, hull.Count);
			Assert.DoesNotContain(new MABR.Point2d(0, 0), hull.ToArray());
			MABR.Point2d[] c = MABR.MABRFromConvexHull(hull);
			double side1 = Math.Sqrt(Math.Pow(c[1].x - c[0].x, 2) + Math.Pow(c[1].y - c[0].y, 2));
			double side2 = Math.Sqrt(Math.Pow(c[2].x - c[1].x, 2) + Math.Pow(c[2].y - c[1].y, 2));
			Assert.Equal(2.0, side1 * side2, 9);   // the diamond itself, not its axis-aligned box of area 4
		}

		[Fact]
		public void PolyMABR_HullOfPointsInDecreasingXKeepsTheExtremes()
		{
			MABR.Point2d[] pts = { new MABR.Point2d(4, 1), new MABR.Point2d(3, 3), new MABR.Point2d(2, 0),
				new MABR.Point2d(1, 2), new MABR.Point2d(0, 1) };
			ArrayList hull = MABR.ComputeConvexHull(pts, null);
			Assert.Equal(5, hull.Count);
			foreach (MABR.Point2d p in hull)
				Assert.Contains(p, pts);
		}

		[Theory]
		[InlineData(8, 12, 8, 4, true, ISectType.FullRect)]       // inside the triangle
		[InlineData(2, 6, 6, 2, true, ISectType.PartialRect)]     // across its sloped edge
		[InlineData(8, 12, 25, 18, true, ISectType.PartialRect)]  // over its apex: no corner inside, its edges cross the sides
		[InlineData(-5, 25, 25, -5, true, ISectType.PartialRect)] // around it
		[InlineData(15, 19, 19, 15, false, ISectType.None)]       // outside it, inside its bounding box
		[InlineData(30, 40, 40, 30, false, ISectType.None)]       // apart
		public void G3_RectPolyIntersect_ClassifiesRectangles(double xb, double xe, double yTop, double yBottom, bool hit, ISectType expected)
		{
			GCPointsCollection poly = Poly(0, 0, 10, 20, 20, 0);
			ISectType type;
			Assert.Equal(hit, RectPolyIntersect.rectPolyIntersect(xb, xe, yTop, yBottom, out type, poly,
				RectPolyIntersect.buildBoundarySegmentsArray(poly)));
			Assert.Equal(expected, type);
		}

		[Fact]
		public void G4_GeomUtil_IntersectsSegmentsTestsPointsAndBuildsBoundarySegments()
		{
			IGCSinglePoint p;
			double s;
			Assert.Equal('1', GeomUtil.SegSegInt(new GCSinglePoint(0, 0, 0), new GCSinglePoint(10, 10, 0),
				new GCSinglePoint(0, 10, 0), new GCSinglePoint(10, 0, 0), out p, out s, 1e-9));
			Assert.Equal(new double[] { 5, 5, 0.5 }, new double[] { p.X, p.Y, s });
			Assert.Equal('e', GeomUtil.SegSegInt(new GCSinglePoint(0, 0, 0), new GCSinglePoint(4, 0, 0),
				new GCSinglePoint(2, 0, 0), new GCSinglePoint(6, 0, 0), out p, out s, 1e-9));
			Assert.Equal(2.0, p.X);
			Assert.Equal('e', GeomUtil.SegSegInt(new GCSinglePoint(1, 0, 0), new GCSinglePoint(2, 0, 0),
				new GCSinglePoint(0, 0, 0), new GCSinglePoint(10, 0, 0), out p, out s, 1e-9));
			Assert.Equal(new double[] { 1, 0 }, new double[] { p.X, s });   // the overlap starts at the first segment's start
			Assert.Equal('0', GeomUtil.SegSegInt(new GCSinglePoint(0, 0, 0), new GCSinglePoint(1, 1, 0),
				new GCSinglePoint(5, 0, 0), new GCSinglePoint(6, -1, 0), out p, out s, 1e-9));

			GCPointsCollection tri = Poly(0, 0, 10, 20, 20, 0);
			Assert.True(GeomUtil.PointInPoly(new GCSinglePoint(10, 5, 0), tri));
			Assert.False(GeomUtil.PointInPoly(new GCSinglePoint(2, 15, 0), tri));
			Assert.True(GeomUtil.PointIsOnPoly(new GCSinglePoint(5, 10, 0), tri, 1e-9));

			BndryLineSeg seg = RectPolyIntersect.buildBoundarySegmentsArray(tri)[1];   // (0,0) to (10,20)
			Assert.Equal(new double[] { 10, 20, 0, 0, 2, 0, 0.5, 0 },
				new double[] { seg.tx, seg.ty, seg.bx, seg.by, seg.m, seg.b, seg.mr, seg.xntr });
		}

		static GCQuadTree Tree()
		{
			GCQuadTree qt = new GCQuadTree();
			qt.Init(1.0, 8, 0, 8, 0, 0);   // 8 x 8 micro-tiles of 1 m from (0,0)
			return qt;
		}

		[Fact]
		public void G5_QuadTree_FindsSegmentsByMicrotile()
		{
			GCQuadTree qt = Tree();
			qt.AddSegment(7, new GCQuadTree.mtileOrigin[] { new GCQuadTree.mtileOrigin(2, 2) }, 0);
			qt.AddSegment(8, new GCQuadTree.mtileOrigin[] { new GCQuadTree.mtileOrigin(5, 5), new GCQuadTree.mtileOrigin(2, 2) }, 1.0);
			Assert.Equal(3, qt.depth);
			Assert.Equal(new int[] { 7, 8 }, qt.GetSegmentIDs(2.5, 2.5));
			Assert.Equal(new int[] { 8 }, qt.GetSegmentIDs(4.5, 6.5));   // within the overedge of a tile
			Assert.Equal(new int[] { 0 }, qt.GetSegmentIDs(7.5, 7.5));
			Assert.Equal(new int[] { 0 }, qt.GetSegmentIDs(20, 20));
		}

		[Fact]
		public void QuadTree_SegmentOverTheWholeTreeKeepsEarlierSegments()
		{
			GCQuadTree qt = Tree();
			qt.AddSegment(7, new GCQuadTree.mtileOrigin[] { new GCQuadTree.mtileOrigin(2, 2) }, 0);
			GCQuadTree.mtileOrigin[] all = new GCQuadTree.mtileOrigin[64];
			for (int i = 0; i < 64; i++)
				all[i] = new GCQuadTree.mtileOrigin(i % 8 + 0.5, i / 8 + 0.5);
			qt.AddSegment(9, all, 0);
			Assert.Equal(new int[] { 7, 9 }, qt.GetSegmentIDs(2.5, 2.5));
			Assert.Equal(new int[] { 9 }, qt.GetSegmentIDs(6.5, 0.5));
		}

		[Fact]
		public void QuadTree_PointOnTheLowerEdgeOfATileIsInThatTile()
		{
			GCQuadTree qt = Tree();
			qt.AddSegment(5, new GCQuadTree.mtileOrigin[] { new GCQuadTree.mtileOrigin(0.5, 0.5) }, 0);
			Assert.Equal(new int[] { 5 }, qt.GetSegmentIDs(0.0, 0.0));
		}

		[Fact]
		public void G6_Matrix_HypotAvoidsOverflow()
		{
			Func<double, double, double> hypot = (Func<double, double, double>)Delegate.CreateDelegate(typeof(Func<double, double, double>),
				typeof(GCQuadTree).Assembly.GetType("QuaneRex.Matrix.Maths").GetMethod("Hypot"));
			Assert.Equal(5.0, hypot(3, -4), 12);
			Assert.Equal(5.0, hypot(-4, 3), 12);
			Assert.Equal(Math.Sqrt(2), hypot(1e200, 1e200) / 1e200, 12);
			Assert.Equal(0.0, hypot(0, 0));
		}
	}
}
