/*
 * Tests whether boundary polygons overlap a single test polygon using the MapObjects geometry
 * engine. The constructor computes a square extent from all boundary collections, and that extent
 * is later passed to every intersection call. SetPolygon must run before Intersects: it builds the
 * test polygon and records its bounding box. Intersects first rejects inputs whose bounding box
 * misses that box, and only then builds a second reusable polygon and asks the engine for the
 * overlap. Both polygons and the shared point buffer are rebuilt in place on each call rather than
 * reallocated.
 */
using System;
using System.Collections.Generic;
using CALTEVO.Repository.API;

using ESRI.MapObjects2.Core;

namespace CALTEVO.Repository.Server.MO
{
	public class IntersectPolys
	{
		private  double m_dfXMin = System.Double.MaxValue;
		private  double m_dfXMax = System.Double.MinValue;
		private  double m_dfYMin = System.Double.MaxValue;
		private double m_dfYMax = System.Double.MinValue;
		private ESRI.MapObjects2.Core.Rectangle m_moRectMaxExtent;
		private bool m_bFirstTest = true;
		private bool m_bFirstIntersect = true;
		private ESRI.MapObjects2.Core.Polygon m_TestPolygon;
		private ESRI.MapObjects2.Core.Polygon m_IntersectPoly;
		private ESRI.MapObjects2.Core.Points m_pts;

		// create a polygon from an existing collection of points
		private void Gen(ESRI.MapObjects2.Core.Polygon poly, CALTEVO.Repository.API.IGCPointsCollection gcPoints, bool bFirstTime)
		{
			double[] x = new double[gcPoints.Count + 1];
			double[] y = new double[gcPoints.Count + 1];
			double[] z = new double[gcPoints.Count + 1];

			// After the first fill, the old ring is removed first so the polygon never holds more
			// than one part.
			if (!bFirstTime)
				((ESRI.MapObjects2.Core.IMoParts)(((ESRI.MapObjects2.Core.IMoPolygon)poly).Parts)).Remove(0);

            int idx = 0;
            foreach (CALTEVO.Repository.API.IGCSinglePoint gcPoint in gcPoints)
			{
				x[idx] = gcPoint.X;
				y[idx] = gcPoint.Y;
				z[idx++] = 0.0;
			}
			x[idx] = x[0];
			y[idx] = y[0];
			z[idx] = z[0];
			((ESRI.MapObjects2.Core.IMoPoints)m_pts).SetPoints(ref x, ref y, ref z, ref z);
			((ESRI.MapObjects2.Core.IMoParts)(((ESRI.MapObjects2.Core.IMoPolygon)poly).Parts)).Add(m_pts);
		}

		// public routine to generate extent rectangle
		public ESRI.MapObjects2.Core.Rectangle GetRect(CALTEVO.Repository.API.IGCPointsCollection[] iGCBndryPolys, double dPrecision)
		{
			ESRI.MapObjects2.Core.Rectangle mp = new ESRI.MapObjects2.Core.RectangleClass();
			double dMinX = System.Double.MaxValue;
			double dMinY = System.Double.MaxValue;
			double dMaxX = System.Double.MinValue;
			double dMaxY = System.Double.MinValue;

			// get min and max X and Y
            foreach (CALTEVO.Repository.API.IGCPointsCollection pointArray in iGCBndryPolys)
            {
                if (pointArray != null)
                {
                    if (pointArray.XMin < dMinX) dMinX = pointArray.XMin;
                    if (pointArray.XMax > dMaxX) dMaxX = pointArray.XMax;
                    if (pointArray.YMax > dMaxY) dMaxY = pointArray.YMax;
                    if (pointArray.YMin < dMinY) dMinY = pointArray.YMin;
                }
            }

            double dRangeX = dMaxX - dMinX;
			double dRangeY = dMaxY - dMinY;

			// The side length of a square grid of Int32.MaxValue - 2 cells of size dPrecision; the
			// project extent must fit inside it.
			double dSize = (System.Int32.MaxValue - 2) * dPrecision;

			// check for project area larger than desired precision coverage
			double dDiffX = (dSize - dRangeX) /2.0;   // if negative, coverage > precision
			double dDiffY = (dSize - dRangeY) /2.0;

			if (dRangeX > dSize || dRangeY > dSize)
				throw new System.Exception("project area too large for desired precision");

			// adjust min range so project area is in middle of coverage
			double dLeft = dMinX - dDiffX;
			double dBottom = dMinY - dDiffY;

			// round the bottom left so that different methods
			// of generating the pyramid give the same results
            double dPow = (double)System.Math.Round(1 / dPrecision);
			mp.Left = (double)((int)(dLeft * dPow) / dPow);
			mp.Bottom = (double)((int)(dBottom * dPow) / dPow);
			mp.Right = mp.Left + (System.Int32.MaxValue - 2) / dPow;
			// Top is derived from the width so the extent stays square.
			mp.Top = mp.Bottom + mp.Right - mp.Left;
			return mp;
		}

		// constructor
		public IntersectPolys(CALTEVO.Repository.API.IGCPointsCollection[] iGCBndryPolys, double dPrecision)
		{
			Initialize();
			if (iGCBndryPolys != null)
			{
				m_moRectMaxExtent = GetRect(iGCBndryPolys, dPrecision);
			}
		}

		private void Initialize()
		{
			m_TestPolygon = new PolygonClass();
			m_IntersectPoly = new PolygonClass();
			m_pts = new ESRI.MapObjects2.Core.PointsClass();
		}
		// Sets Test Polygon
		public void SetPolygon(CALTEVO.Repository.API.IGCPointsCollection iGCPoints)
		{
			Gen(m_TestPolygon, iGCPoints, m_bFirstTest);
			m_bFirstTest = false;
			m_dfXMin = iGCPoints.XMin;
			m_dfXMax = iGCPoints.XMax;
			m_dfYMin = iGCPoints.YMin;
			m_dfYMax = iGCPoints.YMax;
		}
		// tests if polygon intersects test polygon
		public bool Intersects(CALTEVO.Repository.API.IGCPointsCollection iGCPoints)
		{
			if (m_TestPolygon == null)
				return false;

			// do simple min/max checks first
			if (iGCPoints.XMax < m_dfXMin || iGCPoints.XMin > m_dfXMax || iGCPoints.YMin > m_dfYMax || iGCPoints.YMax < m_dfYMin)
				return false;

			Gen(m_IntersectPoly, iGCPoints, m_bFirstIntersect);
			m_bFirstIntersect = false;

            // Any non-null result from the engine counts as an intersection.
            object polyOverlap = ((ESRI.MapObjects2.Core.IMoPolygon)m_TestPolygon).Intersect(m_IntersectPoly, m_moRectMaxExtent);
            if (polyOverlap != null)
                return true;

			return false;
		}
	}
}
