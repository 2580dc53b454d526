// Stand-in for ESRI MapObjects 2: a polygon of one or more rings; area and overlay through NetTopologySuite.
using System.Collections.Generic;
using NetTopologySuite.Algorithm;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.MapObjects2.Core
{
	public class Polygon : IMoPolygon
	{
		private static readonly Nts.GeometryFactory s_factory = new Nts.GeometryFactory();
		private Parts m_parts = new Parts();

		public Parts Parts
		{
			get { return m_parts; }
		}

		/// <summary>Signed area: the sum over the rings, positive for clockwise rings, negative for counter-clockwise ones.</summary>
		public double Area
		{
			get
			{
				double dArea = 0;
				foreach (Points part in m_parts.m_parts)
					dArea += NetTopologySuite.Algorithm.Area.OfRingSigned(Ring(part));
				return dArea;
			}
		}

		/// <summary>
		/// The overlap of this polygon and another, clipped to extent (a Rectangle) when given;
		/// null when they share no area.
		/// </summary>
		public object Intersect(object shape, object extent)
		{
			Nts.Geometry g = ToGeometry().Intersection(((Polygon)shape).ToGeometry());
			Rectangle rect = extent as Rectangle;
			if (rect != null)
				g = g.Intersection(s_factory.ToGeometry(new Nts.Envelope(rect.Left, rect.Right, rect.Bottom, rect.Top)));
			if (g.Area <= 0)
				return null;
			Polygon result = new Polygon();
			for (int i = 0; i < g.NumGeometries; i++)
			{
				Nts.Polygon poly = g.GetGeometryN(i) as Nts.Polygon;
				if (poly == null)
					continue;
				result.m_parts.m_parts.Add(ToPoints(poly.Shell.Coordinates, false));
				foreach (Nts.LinearRing hole in poly.Holes)
					result.m_parts.m_parts.Add(ToPoints(hole.Coordinates, true));
			}
			return result;
		}

		/// <summary>The area the rings enclose, with even-odd filling (a ring inside another is a hole).</summary>
		private Nts.Geometry ToGeometry()
		{
			Nts.Geometry g = s_factory.CreatePolygon();
			foreach (Points part in m_parts.m_parts)
				g = g.SymmetricDifference(s_factory.CreatePolygon(Ring(part)));
			return g;
		}

		private static Nts.Coordinate[] Ring(Points part)
		{
			List<Nts.Coordinate> ring = new List<Nts.Coordinate>();
			for (int i = 0; i < part.Count; i++)
				ring.Add(new Nts.Coordinate(part.m_x[i], part.m_y[i]));
			if (ring.Count > 0 && !ring[0].Equals2D(ring[ring.Count - 1]))
				ring.Add(ring[0].Copy());
			return ring.ToArray();
		}

		/// <summary>A ring as Points, clockwise for an outer ring, counter-clockwise for a hole.</summary>
		private static Points ToPoints(Nts.Coordinate[] ring, bool bHole)
		{
			Points points = new Points();
			foreach (Nts.Coordinate c in ring)
				points.Add(new Point { X = c.X, Y = c.Y });
			if (Orientation.IsCCW(ring) != bHole)
				points.Reverse();
			return points;
		}
	}
}
