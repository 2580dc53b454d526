/*
 * Geometry holders for the repository. GCGraphic owns a GCPointsCollection, and GCPolygon, GCLine
 * and GCPoint add type-matched copying. GCPolygon also caches a winding direction. GCSinglePoint
 * is a plain X/Y/Z value. Copies go through CopyPoints, which makes a new point for each source
 * point and carries over the source collection's Modified flag. GCPolygon reads that flag to
 * decide when its cached direction must be recomputed.
 */
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
	#region GCGraphic

	[Serializable]
	public class GCGraphic : IGCGraphic
	{
		protected	GCPointsCollection m_points;

		public GCGraphic(int nNumPoints)
		{
			m_points = new GCPointsCollection(nNumPoints);
		}

		public GCGraphic(IGCPointsCollection pts)
		{
			m_points = new GCPointsCollection(pts.Count);
			foreach(IGCSinglePoint pt in pts)
				m_points.Add(pt);
		}

		public GCGraphic(GCSinglePoint[] pts)
		{
			m_points = new GCPointsCollection(pts);
		}

		public GCGraphic()
		{
			m_points = new GCPointsCollection();
		}

		public IGCPointsCollection Points
		{
			get
			{
				return m_points;
			}
			// Because of the 'as' cast, assigning an IGCPointsCollection that is not a
			// GCPointsCollection stores null.
			set
			{
				m_points = value as GCPointsCollection;
			}
		}

		/// <summary>
		/// Hands off to the subclass CopyFrom only when this object and the source are the same
		/// subclass. Any other pairing changes nothing.
		/// </summary>
		public void CopyFrom(IGCGraphic iGCSourceGraphic)
		{
			if (this is GCPolygon && iGCSourceGraphic is GCPolygon)
			{
				(this as GCPolygon).CopyFrom(iGCSourceGraphic as GCPolygon);
				return;
			}
			if (this is GCLine && iGCSourceGraphic is GCLine)
			{
				(this as GCLine).CopyFrom(iGCSourceGraphic as GCLine);
				return;
			}
			if (this is GCPoint && iGCSourceGraphic is GCPoint)
			{
				(this as GCPoint).CopyFrom(iGCSourceGraphic as GCPoint);
				return;
			}
		}

		/// <summary>
		/// Clears the collection first, then adds a new GCSinglePoint for each source point, so
		/// later edits to the source points do not reach this graphic. The source must be a
		/// GCPointsCollection of GCSinglePoint items, because both casts depend on it.
		/// </summary>
		public void CopyPoints(IGCPointsCollection gcPoints)
		{
			m_points.Clear();
			foreach(GCSinglePoint pt in gcPoints)
			{
				m_points.Add(new GCSinglePoint(pt));
			}
			m_points.Modified = (gcPoints as GCPointsCollection).Modified;
		}
	}
	#endregion GCGraphic

	#region GCPolygon 
	[Serializable]
	public class GCPolygon : GCGraphic, IGCPolygon
	{
		/// <summary>
		/// This flag marks whether m_nPolygonDirection holds a computed or assigned value. Together
		/// with the collection's Modified flag it controls recomputation.
		/// </summary>
		private bool m_bPolygonDirCalculated = false;
		private int m_nPolygonDirection = 0;

		/// <summary>
		/// Copies the direction value but not the calculated flag, so the first read of
		/// PolygonDirection recomputes it.
		/// </summary>
		public GCPolygon(GCPolygon srcPoly):base(srcPoly.Points.Count)
		{
			CopyPoints(srcPoly.Points);
			m_nPolygonDirection = srcPoly.m_nPolygonDirection;
		}

		public GCPolygon(int nNumPoints):base(nNumPoints)
		{
			m_nPolygonDirection = 0;
		}

		public GCPolygon(IGCPointsCollection pts):base(pts)
		{
			m_nPolygonDirection = 0;
		}

		public GCPolygon(GCSinglePoint[] pts):base(pts)
		{
			m_nPolygonDirection = 0;
		}

		public GCPolygon():base()
		{
			m_nPolygonDirection = 0;
		}

		public void CopyFrom(IGCPolygon iGCSourcePolygon)
		{			
			if (iGCSourcePolygon == null)
				throw new GCRepositoryException(Strings.GetString("ERR_NoPolygonSource"));

			GCPolygon src = iGCSourcePolygon as GCPolygon;
			if (src == null)
				throw new GCRepositoryException(Strings.GetString("ERR_OtherPassedAsPolygon"));

			m_nPolygonDirection = src.m_nPolygonDirection;
			m_bPolygonDirCalculated = src.m_bPolygonDirCalculated;
			CopyPoints(src.Points);
		}

		/// <summary>
		/// For the turn p1→p2→p3, returns the z component of the cross product of u=p2−p1 and
		/// v=p3−p2, and outputs the sine and cosine of the turn angle. For example,
		/// (0,0),(1,0),(1,1) gives u=(1,0) and v=(0,1): cross 1, sine 1, cosine 0, a 90° left turn.
		/// If either segment has zero length, the turn counts as straight: cross 0, sine 0, cosine
		/// 1.
		/// </summary>
		private double CrossSineAndCosineFromThreePoints(IGCSinglePoint p1, IGCSinglePoint p2, IGCSinglePoint p3, out double dSine, out double dCosine)
		{
			double u1 = p2.X - p1.X;
			double u2 = p2.Y - p1.Y;

			double v1 = p3.X - p2.X;
			double v2 = p3.Y - p2.Y;

			double dCross = u1*v2 - u2*v1;

			double dLen = Math.Sqrt((u1 * u1 + u2 * u2) * (v1 * v1 + v2 * v2));

			if (0.0 != dLen)
			{
				dSine = dCross/dLen;

				double dDot = u1*v1 + u2*v2;
				dCosine = dDot/dLen;
			}
			else 
			{
				dCross = 0.0;
				dCosine = 1.0;
				dSine = 0.0;
			}

			return dCross; 
		}

		/// <summary>
		/// Recomputes only when the points were modified or no value is cached yet, then clears
		/// Modified. The setter forces a value and marks it valid without looking at the points.
		/// </summary>
		public int PolygonDirection
		{
			get
			{
				if (m_points.Modified || !m_bPolygonDirCalculated)
				{
					m_nPolygonDirection = InternalPolygonDirection(Points);
					m_bPolygonDirCalculated = true;
					m_points.Modified = false;
				}
				return m_nPolygonDirection;
			}
			set
			{
				m_nPolygonDirection = value;
				m_bPolygonDirCalculated = true;
				m_points.Modified = false;
			}
		}


		/// <summary>
		/// Returns 1, −1 or 0, and returns 0 when there are fewer than three points. It takes the
		/// turn at every vertex, wrapping around so the last two turns use points 0 and 1. If every
		/// turn has the same sign, that sign is the answer. For example, the square
		/// (0,0),(1,0),(1,1),(0,1) has every cross product +1 and gives 1.
		/// </summary>
		private int InternalPolygonDirection(IGCPointsCollection iPoints)
		{
			int nPolygonDir = 0;
			if (iPoints.Count > 2)
			{
				double[] sines = new double[iPoints.Count];
				double[] cosines = new double[iPoints.Count];
				bool binconsistent = true;
				int sense = 0;

				double dCrossProd;
				for(int i=0; i< iPoints.Count; i++)
				{
					if (i < iPoints.Count - 2)
						dCrossProd = CrossSineAndCosineFromThreePoints(iPoints[i], iPoints[i + 1], iPoints[i + 2], out sines[i], out cosines[i]);
					else if (i == iPoints.Count - 2)
						dCrossProd = CrossSineAndCosineFromThreePoints(iPoints[i], iPoints[i + 1], iPoints[0], out sines[i], out cosines[i]);
					else
						dCrossProd = CrossSineAndCosineFromThreePoints(iPoints[i], iPoints[0], iPoints[1], out sines[i], out cosines[i]);
				
					if (0 == i)
						sense = Math.Sign(dCrossProd);
					else 
					{
						// A collinear or repeated point gives sign 0. That counts as a mismatch
						// and sends the polygon to the angle sum.
						if (sense != Math.Sign(dCrossProd))
							binconsistent = false;
					}
				}

				if (binconsistent)
					nPolygonDir = sense;
				else
				{
					// The turn angles of a simple closed loop add up to about ±2π, so the sign
					// gives the direction. A total under 0.1 radians is reported as 0.
					double dAngles = 0.0;
					for(int i=0; i< iPoints.Count; i++)
						dAngles += Math.Atan2(sines[i], cosines[i]);

					if (Math.Abs(dAngles) < 0.1)
						nPolygonDir = 0;
					else
						nPolygonDir = Math.Sign(dAngles);
				}
			}
			return nPolygonDir;

		}
	}
	#endregion GCPolygon

	#region GCLine
	[Serializable]
	public class GCLine : GCGraphic, IGCLine
	{
		public GCLine(GCLine srcLine)
		{
		}

		public GCLine(int nNumPoints):base(nNumPoints)
		{
		}
		public GCLine(GCSinglePoint[] pts):base(pts)
		{
		}
		public GCLine():base()
		{
		}

		public void CopyFrom(IGCLine iGCSourceLine)
		{
			CopyPoints(iGCSourceLine.Points);
		}
	}
	#endregion GCLine

	#region GCPoint
	[Serializable]
	public class GCPoint : GCGraphic, IGCPoint
	{
		/// <summary>
		/// Holds −1 until it is set. The copy constructor and CopyFrom both carry it over.
		/// </summary>
		private int m_nFontLookup = -1;

		public GCPoint(GCPoint srcPoint):base(1)
		{
			m_nFontLookup = srcPoint.m_nFontLookup;
			CopyPoints(srcPoint.Points);
		}

		public GCPoint():base(1)
		{
		}

		public GCPoint(GCSinglePoint srcPoint):base(1)
		{
			m_points.Add(srcPoint);
		}

		public void CopyFrom(IGCPoint iGCSourcePoint)
		{
			GCPoint src = iGCSourcePoint as GCPoint;
			m_nFontLookup = src.m_nFontLookup;
			CopyPoints(src.Points);
		}

		public int FontLookup
		{
			get { return m_nFontLookup; }
			set { m_nFontLookup = value; }
		}

	}
	#endregion GCPoint

	#region GCSinglePoint
	[Serializable]
	public class GCSinglePoint : IGCSinglePoint
	{
		private double m_dfX;
		private double m_dfY;
		private double m_dfZ;

		/// <summary>
		/// A null source leaves all three coordinates at their default of zero.
		/// </summary>
		public GCSinglePoint(GCSinglePoint srcPoint)
		{
			if (srcPoint != null)
			{
				m_dfX = srcPoint.X;
				m_dfY = srcPoint.Y;
				m_dfZ = srcPoint.Z;
			}
		}

		public GCSinglePoint()
		{
			m_dfX = m_dfY = m_dfZ = 0.0;
		}

		public GCSinglePoint(double dfX, double dfY, double dfZ)
		{
			m_dfX = dfX;
			m_dfY = dfY;
			m_dfZ = dfZ;
		}

		public GCSinglePoint(double dfX, double dfY, double dfZ, int nID)
		{
			m_dfX = dfX;
			m_dfY = dfY;
			m_dfZ = dfZ;
		}

		public double Y
		{
			get { return m_dfY; }
			set { m_dfY = value; }
		}

		public double Z
		{
			get { return m_dfZ; }
			set { m_dfZ = value; }
		}

		public double X
		{
			get { return m_dfX; }
			set { m_dfX = value; }
		}

	}
	#endregion GCSinglePoint
}
