// Stand-in for ESRI MapObjects 2: what GeoCoordSys and ProjCoordSys share (PROJ CRS look-up, ESRI .prj text, shape transformation).
using System;
using System.Collections.Generic;
using System.IO;

namespace ESRI.MapObjects2.Core
{
	internal static class CoordSys
	{
		/// <summary>The PROJ CRS of a GeoCoordSys or ProjCoordSys.</summary>
		internal static PjHandle Pj(object cs)
		{
			PjHandle pj = cs is GeoCoordSys ? ((GeoCoordSys)cs).m_pj : cs is ProjCoordSys ? ((ProjCoordSys)cs).m_pj : null;
			if (pj == null)
				throw new ArgumentException("Not a coordinate system, or one whose Type is unknown");
			return pj;
		}

		/// <summary>The CRS with an EPSG (else ESRI) code, if it is projected (or geographic); else null.</summary>
		internal static PjHandle FromCode(int code, bool bProjected)
		{
			PjHandle pj = Proj.FromDatabase(code, Proj.PJ_CATEGORY_CRS);
			return !pj.IsInvalid && IsProjected(pj) == bProjected && (bProjected || IsGeographic(pj)) ? pj : null;
		}

		/// <summary>A ProjCoordSys or GeoCoordSys for a PROJ CRS; null for other kinds.</summary>
		internal static object Wrap(PjHandle pj)
		{
			if (IsProjected(pj))
				return new ProjCoordSys(pj);
			return IsGeographic(pj) ? new GeoCoordSys(pj) : null;
		}

		private static bool IsProjected(PjHandle pj)
		{
			return Proj.proj_get_type(pj) == Proj.PJ_TYPE_PROJECTED_CRS;
		}

		private static bool IsGeographic(PjHandle pj)
		{
			int type = Proj.proj_get_type(pj);
			return type == Proj.PJ_TYPE_GEOGRAPHIC_2D_CRS || type == Proj.PJ_TYPE_GEOGRAPHIC_3D_CRS;
		}

		/// <summary>The CRS as ESRI .prj text (WKT1, ESRI flavour).</summary>
		internal static string EsriWkt(PjHandle pj)
		{
			string strWkt = Proj.Str(Proj.proj_as_wkt(IntPtr.Zero, pj, Proj.PJ_WKT1_ESRI, IntPtr.Zero));
			if (strWkt == null)
				throw new InvalidOperationException("PROJ cannot write this coordinate system as ESRI WKT");
			return strWkt;
		}

		/// <summary>The CRS's name as its ESRI .prj text gives it.</summary>
		internal static string Name(PjHandle pj)
		{
			string strWkt = EsriWkt(pj);
			int iStart = strWkt.IndexOf('"') + 1;
			return strWkt.Substring(iStart, strWkt.IndexOf('"', iStart) - iStart);
		}

		internal static void Export(PjHandle pj, string strFile)
		{
			File.WriteAllText(strFile, EsriWkt(pj));
		}

		/// <summary>
		/// Transforms a Points, Point or Polygon from one CRS to another: to the source's geographic CRS,
		/// then the datum transformation if one is given (none: the coordinates are kept as they are),
		/// then from the target's geographic CRS. Z and measures are carried through unchanged.
		/// </summary>
		internal static object Transform(object fromCS, PjHandle to, object shape, GeoTransformation geoTransformation)
		{
			PjHandle from = Pj(fromCS);
			PjHandle fromGeo = Proj.Check(Proj.proj_crs_get_geodetic_crs(IntPtr.Zero, from), "geographic CRS");
			PjHandle toGeo = Proj.Check(Proj.proj_crs_get_geodetic_crs(IntPtr.Zero, to), "geographic CRS");
			List<KeyValuePair<PjHandle, int>> steps = new List<KeyValuePair<PjHandle, int>>();
			steps.Add(new KeyValuePair<PjHandle, int>(Proj.Operation(from, fromGeo), Proj.PJ_FWD));
			if (geoTransformation != null)
				geoTransformation.AddSteps(steps, fromGeo, toGeo);
			steps.Add(new KeyValuePair<PjHandle, int>(Proj.Operation(toGeo, to), Proj.PJ_FWD));

			if (shape is Point)
			{
				Points points = new Points();
				points.Add((Point)shape);
				return ((Points)TransformShape(points, steps)).Item(0);
			}
			return TransformShape(shape, steps);
		}

		private static object TransformShape(object shape, List<KeyValuePair<PjHandle, int>> steps)
		{
			Polygon polygon = shape as Polygon;
			if (polygon != null)
			{
				Polygon result = new Polygon();
				foreach (Points part in polygon.Parts.m_parts)
					result.Parts.m_parts.Add((Points)TransformShape(part, steps));
				return result;
			}
			Points points = shape as Points;
			if (points == null)
				throw new ArgumentException("Cannot transform a " + (shape == null ? "null" : shape.GetType().Name));
			double[] x = points.m_x.ToArray();
			double[] y = points.m_y.ToArray();
			foreach (KeyValuePair<PjHandle, int> step in steps)
				Proj.Trans(step.Key, step.Value, x, y);
			Points transformed = new Points();
			transformed.m_x.AddRange(x);
			transformed.m_y.AddRange(y);
			transformed.m_z.AddRange(points.m_z);
			transformed.m_m.AddRange(points.m_m);
			return transformed;
		}
	}
}
