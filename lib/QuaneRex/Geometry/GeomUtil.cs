using System;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace QuaneRex.Geometry
{
	public class GeomUtil
	{
		public GeomUtil()
		{
		}

		public static char SegSegInt(IGCSinglePoint a, IGCSinglePoint b, IGCSinglePoint c, IGCSinglePoint d, out IGCSinglePoint p, out double s, double eps)
		{
			//--almost directly from O'Rourke:
			char code='?';  
			s = 0.0;
			double Denom = a.X * (d.Y - c.Y) + b.X * (c.Y - d.Y) + d.X * (b.Y - a.Y) + c.X * (a.Y - b.Y);

			if (IsZero(Denom, eps)) 
			{
				return ParallelInt(a, b, c, d, out p, out s, eps);
			}

			double Num = a.X * (d.Y - c.Y) + c.X * (a.Y - d.Y) + d.X * (c.Y - a.Y);
			if (IsZero(Num, eps) || AreSame(Num, Denom, eps)) 
			{
				code = 'v';
			}
			s = Num / Denom;

			Num = -(a.X * (c.Y - b.Y) + b.X * (a.Y - c.Y) + c.X * (b.Y - a.Y));
			if (IsZero(Num, eps) || AreSame(Num, Denom, eps)) 
			{
				code = 'v';
			}
			double t = Num / Denom;


			if ((0.0 < s) && (s < 1.0) && (0.0 < t) && (t < 1.0))
			{
				code = '1'; //Cross
			}
			else if ((0.0 > s) || (s > 1.0) || (0.0 > t) || (t > 1.0))
			{
				code = '0'; //DoNotCross
			}

			p = new GCSinglePoint(a.X + s * (b.X - a.X), a.Y + s * (b.Y - a.Y), 0);
			return code;
		}


		//--Return true if the x delta is greater than or equal to the y delta; return false otherwise.
		public static bool DeltaXGTDeltaY(IGCSinglePoint a, IGCSinglePoint b, out double dr)
		{
			double dx = b.X - a.X;
			double dy = b.Y - a.Y;
			if (Math.Abs(dx) >= Math.Abs(dy)) 
			{
				dr = dx;
				return true;
			}

			dr = dy;
			return false;
		}

		public static char ParallelInt(IGCSinglePoint a, IGCSinglePoint b, IGCSinglePoint c, IGCSinglePoint d, out IGCSinglePoint p, out double s, double eps)
		{
			if (!Collinear(a, b, c, eps)) 
			{
				p = null;
				s = -1;
				return '0';
			}

			//--test each of four endpoints to see if it lies within other segment
			double[] res = new double[4] { 2.0, 2.0, 2.0, 2.0 };
			IGCSinglePoint[] p3 = new IGCSinglePoint[4];
			double d1;

			if (Between(a, b, c, eps)) 
			{
				p3[0] = new GCSinglePoint(c.X, c.Y, c.Z);
				if (DeltaXGTDeltaY(a, b, out d1)) 
				{
					res[0] = (c.X - a.X) / d1; 
				}
				else 
				{
					res[0] = (c.Y - a.Y) / d1;
				}
			}

			double d2;
			if (Between(a, b, d, eps)) 
			{
				p3[1] = new GCSinglePoint(d.X, d.Y, d.Z);
				if (DeltaXGTDeltaY(a, b, out d2)) 
				{
					res[1] = (d.X - a.X) / d2; 
				}
				else 
				{
					res[1] = (d.Y - a.Y) / d2;
				}
			}


			if (Between(c, d, a, eps))
			{
				p3[2] = new GCSinglePoint(a.X, a.Y, a.Z);
				res[2] = 0.0;
			}

			if (Between(c, d, b, eps))
			{
				p3[3] = new GCSinglePoint(b.X, b.Y, b.Z);
				res[3] = 1.0;
			}


			int iso = 0; //--index of smallest overlap
			for (int i = 1; i < 4; i++)
			{
				if (res[i] < res[iso])
				{
					iso = i;
				}
			}
			if (res[iso] <= 1.0) 
			{
				//--if the smallest overlap isn't greater than 1, then we can claim that the two segments overlap.
				s = res[iso];
				p = p3[iso];
				return 'e';
			}

			p = null;
			s = -1;
			return '0';
		}

		//--Returns true if c is close to collinear with a and b and lies between them.
		public static bool Between(IGCSinglePoint a, IGCSinglePoint b, IGCSinglePoint c, double eps)
		{
			if (!Collinear(a, b, c, eps))
			{
				return false;
			}

			if (a.X != b.X) 
			{
				return ((a.X <= c.X) && (c.X <= b.X)) || ((a.X >= c.X) && (c.X >= b.X));
			}

			return ((a.Y <= c.Y) && (c.Y <= b.Y)) || ((a.Y >= c.Y) && (c.Y >= b.Y));
		}

		public static double Area2(IGCSinglePoint a, IGCSinglePoint b, IGCSinglePoint c)
		{
			return (b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y);
		}


		public static bool Left(IGCSinglePoint a, IGCSinglePoint b, IGCSinglePoint c)
		{
			return Area2(a, b, c) > 0;
		}


		public static bool Collinear(IGCSinglePoint a, IGCSinglePoint b, IGCSinglePoint c, double eps)
		{
			return Math.Abs(Area2(a, b, c)) < eps;
		}

		public static void CopyPnt(IGCSinglePoint p, IGCSinglePoint a)
		{
			p.X = a.X;
			p.Y = a.Y;
			p.Z = a.Z;
		}

		public static bool IsZero(double d, double eps)
		{
			return Math.Abs(d) < eps;
		}


		public static bool AreSame(double a, double b, double eps)
		{
			return Math.Abs(a - b) < eps;
		}


		public static double DistSqd(IGCSinglePoint a, IGCSinglePoint b)
		{
			double dx = a.X - b.X;
			double dy = a.Y - b.Y;

			return dx * dx + dy * dy;
		}

		/// <summary>
		/// This method uses the ray-casting algorithm to determine if the point P is in the given polygon. This is the Jordan curve Theorem.
		/// </summary>
		/// <param name="q"></param>
		/// <param name="iPoly"></param>
		/// <returns></returns>
		public static bool PointInPoly(IGCSinglePoint q, IGCPointsCollection iPoly)
		{
			int i, j;
			bool ret = false;
			int npol = iPoly.Count;
			double qx = q.X;
			double qy = q.Y;

			if ((qx < iPoly.XMin) || (qx > iPoly.XMax) || (qy < iPoly.YMin) || (qy > iPoly.YMax))
			{
				return false;
			}

			//-- shoot ray from (qx, q.y) to (INF, qy) and count # of times the ray crosses the poly
			//-- only needs to loop over relevant edges
			for (i = 0, j = npol-1; i < npol; j = i++) 
			{
				IGCSinglePoint vi = iPoly[i];
				IGCSinglePoint vj = iPoly[j];
				double vix = vi.X;
				double viy= vi.Y;
				double vjx = vj.X;
				double vjy = vj.Y;


				if ((viy <= qy) && (qy < vjy) || (vjy <= qy) && (qy < viy)) 
				{
					if ((qx < (vjx - vix) * (qy - viy) / (vjy - viy) + vix)) 
					{
						ret = !ret;
					}
				}

			}
			return ret;
		}

		public static bool PointInPoly(double x, double y, double[] xPoly, double[] yPoly)
		{
			int i, j;
			bool ret = false;
			int npol = xPoly.Length;

			//-- shoot ray from (qx, q.y) to (INF, qy) and count # of times the ray crosses the poly
			//-- only needs to loop over relevant edges
			for (i = 0, j = npol-1; i < npol; j = i++) 
			{
				double vix = xPoly[i];
				double viy = yPoly[i];
				double vjx = xPoly[j];
				double vjy = yPoly[j];

				if ((viy <= y) && (y < vjy) || (vjy <= y) && (y < viy)) 
				{
					if ((x < (vjx - vix) * (y - viy) / (vjy - viy) + vix)) 
					{
						ret = !ret;
					}
				}

			}
			return ret;
		}

		public static IGCSinglePoint RoughCenterOfPolygon(IGCPointsCollection ipc)
		{
			double xTotal = 0.0;
			double yTotal = 0.0;
			double zTotal = 0.0;
			if (ipc.Count > 0)
			{
				foreach(IGCSinglePoint pnt in ipc)
				{
					xTotal += pnt.X;
					yTotal += pnt.Y;
					zTotal += pnt.Z;
				}

				return new GCSinglePoint(xTotal / ipc.Count, yTotal / ipc.Count, zTotal / ipc.Count);
			}
			
			return null;
		}


		/// <summary>
		/// Moves poly outward by dDelta.  Uses a "rough" center of the polygon to determine where
		/// a vertex should be moved to.
		/// </summary>
		/// <remarks>
		/// This doesn't compute proper distances from a true centroid, but since the poly is so small
		/// it will do.
		/// </remarks>
		/// <param name="poly">The given polygon</param>
		/// <param name="dDelta">Amount to expand the polygon.</param>
		/// <param name="eps">Minimum distance from the center for a vertex to be moved.</param>
		public static void InflatePolygon(IGCPointsCollection poly, double dDelta, double eps)
		{
			double dx,dy,d;
			IGCSinglePoint c = RoughCenterOfPolygon(poly);
		
			foreach (IGCSinglePoint p in poly)
			{
				dx = p.X - c.X;
				dy = p.Y - c.Y;
				d = Math.Sqrt(dx * dx + dy * dy);
				if (d > eps)
				{
					p.X += dDelta * dx / d;
					p.Y += dDelta * dy / d;
				}
			}
		}

		public static void InflatePolygonByFactor(IGCPointsCollection poly, double factor)
		{
			double s = 1.0 + factor;
			IGCSinglePoint c = RoughCenterOfPolygon(poly);
		
			double x,y;
			foreach (IGCSinglePoint p in poly)
			{
				x = p.X - c.X;
				y = p.Y - c.Y;
				p.X = c.X + x * s;
				p.Y = c.Y + y * s;
			}
		}
	
		public static int NextIndex(int current, int count)
		{
			int nextIdx = 0;
			if (current < count - 1)
				nextIdx = current + 1;

			return nextIdx;
		}

		public static int PrevIndex(int current, int count)
		{
			int prevIdx = count - 1;
			if (current > 0)
				prevIdx = current - 1;

			return prevIdx;
		}

		public static bool PointIsOnPoly(IGCSinglePoint iPoint, IGCPointsCollection iPoly, double eps)
		{
			for (int x = 0; x < iPoly.Count; x++)
			{
				int y = GeomUtil.NextIndex(x, iPoly.Count);
				if (GeomUtil.Between(iPoly[x], iPoly[y], iPoint, eps))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tests if an entity graphic has valid geometry.  If not, returns false.
		/// Does not test for validity of attributes.  Only geometry is tested.
		/// </summary>
		/// <param name="iEntity">Entity to test.</param>
		/// <returns>Returns true if valid geometry, false if not</returns>
		public static bool EntityHasValidGeometry(IGCEntity iEntity)
		{
			bool hasValidGeometry = true;
			switch (iEntity.BaseGraphicType)
			{
				case GCBaseGraphicType.Polygon:
					IGCPolygon poly = (IGCPolygon) iEntity.Graphic;

					if (poly == null || poly.Points == null || poly.Points.Count == 0)
					{
						hasValidGeometry = false;
					}
			
					break;

				case GCBaseGraphicType.Polyline:
					IGCLine line = (IGCLine) iEntity.Graphic;
			
					if (line == null || line.Points == null || line.Points.Count == 0)
					{
						hasValidGeometry = false;
					}

					break;

				case GCBaseGraphicType.Point:
					IGCPoint pt = (IGCPoint) iEntity.Graphic;

					if (pt == null)
					{
						hasValidGeometry = false;
					}

					break;
			}
			return hasValidGeometry;
		}

	}

}
