/*
 * Decides how an axis-aligned rectangle relates to a polygon: crossing its boundary, lying wholly
 * inside it, or lying apart from it. buildBoundarySegmentsArray turns the polygon ring into
 * segments with precomputed line forms once. rectPolyIntersect reuses those segments for each
 * rectangle, together with corner point-in-polygon tests and the two edge-crossing helpers. It
 * reports the case through an ISectType out value.
 */
using System;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace QuaneRex.Geometry
{
	/// <summary>
	/// Summary description for RectPolyIntersect.
	/// </summary>
	public class RectPolyIntersect
	{
		public RectPolyIntersect()
		{
		}

		#region Rectangle - Polygon Intersection Methods
		/// <summary>
		/// Segment i joins the previous point to point i, starting from the last point so the ring
		/// closes. t holds the endpoint with the greater Y, or the current point on ties. x = mr*y
		/// + xntr and y = m*x + b; for example, (0,0)→(2,4) gives mr 0.5, xntr 0, m 2, b 0.
		/// </summary>
		public static BndryLineSeg[] buildBoundarySegmentsArray(IGCPointsCollection pts)
		{
			BndryLineSeg[] aLineSegs = new BndryLineSeg[pts.Count];
			IGCSinglePoint prevPt = pts[pts.Count-1];
			int i=0;

			foreach (IGCSinglePoint currPt in pts)
			{
				aLineSegs[i] = new BndryLineSeg();

				if(currPt.Y<prevPt.Y)
				{
					aLineSegs[i].tx = prevPt.X;
					aLineSegs[i].ty = prevPt.Y;
					aLineSegs[i].bx = currPt.X;
					aLineSegs[i].by = currPt.Y;
				}
				else
				{
					aLineSegs[i].tx = currPt.X;
					aLineSegs[i].ty = currPt.Y;
					aLineSegs[i].bx = prevPt.X;
					aLineSegs[i].by = prevPt.Y;
				}

				// Y or X values equal to five decimals count as horizontal or vertical, and the
				// line form that cannot be used gets Double.MaxValue.
				if (Math.Round(prevPt.Y, 5) == Math.Round(currPt.Y, 5)) // we could have a tangent case
				{
					//horizontal line
					aLineSegs[i].mr = Double.MaxValue;
					aLineSegs[i].xntr = Double.MaxValue;
					aLineSegs[i].m = 0 ;
					aLineSegs[i].b = prevPt.Y;
				}
				else if ( Math.Round(prevPt.X, 5) == Math.Round(currPt.X, 5)) //we could have tangent case
				{
					aLineSegs[i].m = Double.MaxValue;
					aLineSegs[i].b = Double.MaxValue;
					aLineSegs[i].mr = 0;
					aLineSegs[i].xntr = prevPt.X;
				}
				else
				{
					aLineSegs[i].mr = (currPt.X-prevPt.X)/(currPt.Y-prevPt.Y);
					aLineSegs[i].xntr = prevPt.X - (aLineSegs[i].mr)*prevPt.Y ;
					aLineSegs[i].m = 1/aLineSegs[i].mr ;
					aLineSegs[i].b = prevPt.Y - (aLineSegs[i].m)*prevPt.X ;
				}
				i++;
				prevPt = currPt;
			}
			return(aLineSegs);
		}

		/// <summary>
		/// Reports whether the horizontal edge from xb to xe at y touches any boundary segment,
		/// ends included, and needs xb &lt;= xe. The bounding-box test runs before the segment's x
		/// at y is solved.
		/// </summary>
		private static bool polyISectHorizSeg(double xb, double xe, double y, BndryLineSeg[] aSegs)
		{
			bool b  = false;
			double txtemp,bxtemp,xtemp;
			foreach (BndryLineSeg bndrySeg in aSegs)
			{
				if(bndrySeg.tx < bndrySeg.bx)
				{
					txtemp = bndrySeg.tx;
					bxtemp = bndrySeg.bx;
				}
				else
				{
					txtemp = bndrySeg.bx;
					bxtemp = bndrySeg.tx;
				}

				if(!(y<bndrySeg.by) && !(y>bndrySeg.ty) && !(xb>bxtemp) && !(xe<txtemp))
				{
					xtemp = (bndrySeg.mr * y) + bndrySeg.xntr;
					if(!(xtemp<xb) && !(xtemp>xe))
					{
						b = true;
						break;
					}
				}
			}
			return(b);
		}

		/// <summary>
		/// Same test for the vertical edge at x; yb is the upper y and ye the lower, so yb &gt;=
		/// ye.
		/// </summary>
		private static bool polyISectVertSeg(double yb, double ye, double x, BndryLineSeg[] aSegs)
		{
			bool b = false;
			double txtemp,bxtemp,ytemp;
			foreach (BndryLineSeg bndrySeg in aSegs)
			{
				if(bndrySeg.tx < bndrySeg.bx)
				{
					txtemp = bndrySeg.tx;
					bxtemp = bndrySeg.bx;
				}
				else
				{
					txtemp = bndrySeg.bx;
					bxtemp = bndrySeg.tx;
				}

				if(!(x<txtemp) && !(x>bxtemp) && !(ye>bndrySeg.ty) && !(yb<bndrySeg.by))
				{
					ytemp = (bndrySeg.m * x) + bndrySeg.b;
					if(!(ytemp<ye) && !(ytemp>yb))
					{
						b = true;
						break;
					}
				}
			}
			return(b);
		}

		/// <summary>
		/// Expects xb &lt; xe and yb &gt; ye. A corner whose PointInPoly result differs from the
		/// first, or any crossing edge, means PartialRect. Otherwise the rectangle lies on one
		/// side: FullRect if inside, PartialRect if a polygon vertex lies strictly within it, else
		/// None.
		/// </summary>
		public static bool rectPolyIntersect(double xb, double xe, double yb, double ye,  out ISectType type, IGCPointsCollection iPoly, BndryLineSeg[] aSegs)
		{
			type = ISectType.PartialRect;
			bool ptInPolyA = GeomUtil.PointInPoly(new GCSinglePoint(xb,yb,0.0,0),iPoly);
				
			if(ptInPolyA != GeomUtil.PointInPoly(new GCSinglePoint(xe,yb,0.0,0),iPoly))
				return(true);

			if(ptInPolyA != GeomUtil.PointInPoly(new GCSinglePoint(xe,ye,0.0,0),iPoly))
				return(true);

			if(ptInPolyA != GeomUtil.PointInPoly(new GCSinglePoint(xb,ye,0.0,0),iPoly))
				return(true);

			//intersection check
			if (polyISectHorizSeg(xb,xe,yb,aSegs))
				return(true);

			if (polyISectHorizSeg(xb,xe,ye,aSegs))
				return(true);

			if (polyISectVertSeg(yb,ye,xb,aSegs))
				return(true);

			if (polyISectVertSeg(yb,ye,xe,aSegs))
				return(true);
        
			//is bbox in polygon?
			if(ptInPolyA)
				type = ISectType.FullRect;
			else
			{
				//does polygon lie within bbox?
				bool bTemp = false;
				foreach(GCSinglePoint igc in iPoly)
				{
					if( igc.X>xb && igc.X<xe && igc.Y<yb && igc.Y>ye)
					{
						bTemp = true;
						break;
					}
				}
				if(bTemp)
					type = ISectType.PartialRect;
				else
					type = ISectType.None;
			}
			return (type != ISectType.None);
		}
		#endregion Rectangle - Polygon Intersection Methods
	}


}
