/*
 * Finds the convex hull of 2-D points with a recursive QuickHull, then the minimum-area rectangle
 * around that hull. ComputeConvexHull splits the points by the line through the leftmost and
 * rightmost points into one shared buffer. QuickHull appends hull vertices to an ArrayList in
 * boundary order. MABRFromConvexHull walks that list edge by edge to pick the rectangle.
 */
using System;
using System.Collections;

using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace QuaneRex.Geometry
{
	/// <summary>
	/// Summary description for PolyMABR.
	/// </summary>
	public abstract class MABR
	{
		public struct Point2d 
		{
			public double x, y;

			public Point2d(double x, double y) 
			{
				this.x = x;
				this.y = y;
			}
		}

		static double dot(Point2d a, Point2d b)
		{
			return a.x * b.x + a.y * b.y;
		}

		static double length(Point2d a)
		{
			return (double)Math.Sqrt(a.x * a.x + a.y * a.y);
		}

		/// <summary>
		/// Appends, in order from a to b, the hull vertices among buf[off..off+nPts), all of which
		/// lie on the negative-cross side of a→b. It uses buf[off+nPts..off+2*nPts) as scratch, and
		/// it drops points inside triangle a,g,b.
		/// </summary>
		static void QuickHull(Point2d a, Point2d b, Point2d[] buf, int off, int nPts, ArrayList alCH)
		{
			if (nPts == 0) return;

			int lower = 0;
			int upper = 0;
			int temp = off + nPts;

			Point2d g;
			double maxDist = 0;

			int split = -1;
			 
			Point2d abVec;

			abVec.x = b.x-a.x;
			abVec.y = b.y-a.y;

			for (int i = 0; i < nPts; ++i) 
			{
				var temp1 = abVec.x * (buf[off+i].y-a.y) - (buf[off+i].x-a.x) * abVec.y;

				if (-temp1 > maxDist) 
				{
					maxDist = -temp1;
					split = i;
				}
			}

			g = buf[off+split];

			abVec.x = g.x - a.x;
			abVec.y = g.y - a.y;

			Point2d abVec2;

			abVec2.x = b.x - g.x;
			abVec2.y = b.y - g.y;

			for (int i = 0; i < nPts; ++i) 
			{
				var temp2 = abVec.x * (buf[off+i].y-a.y) - (buf[off+i].x-a.x) * abVec.y;

				if (temp2 < 0)
					buf[temp + lower++] = buf[off+i];
				else
				{
					temp2 = abVec2.x * (buf[off+i].y-g.y) - (buf[off+i].x-g.x) * abVec2.y;

					if (temp2 < 0)
						buf[temp + nPts-1- (upper++)]  = buf[off+i];
				}
			}
			 
			if (lower > 0) 
			{ 
				Array.Copy(buf, temp, buf, off, lower);
				QuickHull(a, g, buf, off, lower, alCH);
			}

			alCH.Add(g);

			if (upper > 0) 
			{
				// Upper points start at off+2*lower because the lower recursion used
				// buf[off..off+2*lower) for its range and scratch.
				Array.Copy(buf, temp + nPts - upper, buf, off + 2 * lower, upper);
				QuickHull(g, b, buf, off + 2 * lower, upper, alCH);
			} 
		}

		/// <summary>
		/// workingBuf, if given, must hold 2*pts.Length points. The hull runs from the rightmost
		/// point through the val &lt; 0 side to the leftmost point and back. Example:
		/// (0,0),(2,0),(1,1),(1,-1),(1,0) gives (2,0),(1,1),(0,0),(1,-1); (1,0) lies on the
		/// dividing line and is dropped.
		/// </summary>
		public static ArrayList ComputeConvexHull(Point2d[] pts, Point2d[] workingBuf) 
		{
			ArrayList alCH =  new ArrayList();

			Point2d pt1, pt2;
			pt1.x = pt2.y = Double.MaxValue;
			pt1.y = pt2.x = Double.MinValue;

			// pt1 becomes the smallest-x point, taking the highest y on ties; pt2 becomes the
			// largest-x point, taking the lowest y on ties.
			foreach (Point2d pt in pts) 
			{
				if (pt.x < pt1.x)
					pt1 = pt;
				if (pt.x > pt2.x)
					pt2 = pt;
				else if (pt.x == pt1.x) 
				{
					if (pt.y > pt1.y)
						pt1 = pt;
				} 
				else if (pt.x == pt2.x && pt.y < pt2.y)
					pt2 = pt;
			} 

			// Split into upper and lower sets
			Point2d[] buf = null;

			if (workingBuf == null)
				buf = new Point2d[2 * pts.Length];
			else 
				buf = workingBuf;

			alCH.Add(pt2);

			Point2d abVec;
			abVec.x = pt1.x - pt2.x;
			abVec.y = pt1.y - pt2.y;
			int i;
			int j;
			i = j = 0;

			foreach (Point2d tpt in pts) 
			{
				// Points with val < 0 fill buf from the front and points with val > 0 fill it from
				// the back; points on the line, including pt1 and pt2, are left out.
				var val = abVec.x * (tpt.y - pt2.y) - abVec.y * (tpt.x - pt2.x);

				if (val < 0.0)
					buf[i++] = tpt;
				else if (val > 0.0)
					buf[2 * pts.Length - 1 - (j++)] = tpt;
			}

			// Moves the back group to start at 2*i, which leaves buf[i..2*i) as scratch for the
			// first QuickHull call.
			if (j > 0)
				Array.Copy(buf, 2 * pts.Length - j, buf, 2 * i, j);

			QuickHull(pt2, pt1, buf, 0, i, alCH);

			alCH.Add(pt1);

			QuickHull(pt1, pt2, buf, 2*i, j, alCH);

			return alCH;
		}

		/// <summary>
		/// Tries each edge of the closed hull as the u axis, with v perpendicular to it. It
		/// projects every vertex relative to queue[0]; the extents start at 0, which covers
		/// queue[0] itself. It keeps the smallest u-by-v area, and ties keep the earlier edge.
		/// Example: the square (0,0),(1,0),(1,1),(0,1) gives area 1 and corners
		/// (0,0),(1,0),(1,1),(0,1).
		/// </summary>
		public static Point2d[] MABRFromConvexHull(ArrayList alCH)
		{
			Point2d[] corners = new Point2d[4];

			int count = alCH.Count;
			Point2d[] queue = new Point2d[count + 1];

			int j = 0;

			foreach (Point2d tpt in alCH)
			{
				queue[j++] = tpt;
			}
				
			queue[count] = queue[0]; // Replicate the first point;

			double minArea = Double.MaxValue;

			Point2d udir, res;
			res.x = res.y = 0.0;

			Point2d diff;
			diff.x = diff.y = 0.0;

			Point2d best_p, best_q, best_u, best_v;
			best_p.x = best_p.y = best_q.x = best_q.y = best_u.x = best_u.y = best_v.x = best_v.y = 0.0;

			double area;

			for (int i = 1; i <= count; ++i) 
			{
				udir.x = queue[i].x - queue[i - 1].x;
				udir.y = queue[i].y - queue[i - 1].y;

				double temp1 = 1d/length(udir);

				udir.x = udir.x * temp1;
				udir.y = udir.y * temp1;

				Point2d vdir;

				vdir.x = -udir.y;
				vdir.y = udir.x;

				double min_dp_u = 0d, max_dp_u = 0d, max_dp_v, min_dp_v;
				max_dp_v = min_dp_v = 0d;

				for (int j2 = 1; j2 < count; j2++) 
				{
					double dp;

					diff.x = queue[j2].x - queue[0].x;
					diff.y = queue[j2].y - queue[0].y;

					dp = dot(udir, diff);

					if (dp < min_dp_u)
						min_dp_u = dp;
					else if (dp > max_dp_u)
						max_dp_u = dp;

					dp = dot(vdir, diff);

					if (dp < min_dp_v)
						min_dp_v = dp;
					else if (dp > max_dp_v)
						max_dp_v = dp;
				} 

				area = (max_dp_u-min_dp_u) * (max_dp_v-min_dp_v);

				if (area < minArea) 
				{
					minArea = area;

					best_p.x = queue[0].x + udir.x * max_dp_u;
					best_p.y = queue[0].y + udir.y * max_dp_u;

					best_q.x = queue[0].x + udir.x * min_dp_u;
					best_q.y = queue[0].y + udir.y * min_dp_u;

					best_v.x = best_p.x + vdir.x * min_dp_v;
					best_v.y = best_p.y + vdir.y * min_dp_v;

					res.x = best_q.x + vdir.x * min_dp_v;
					res.y = best_q.y + vdir.y * min_dp_v;

					corners[0] = res;
					corners[1] = best_v;

					res.x = best_q.x + vdir.x * max_dp_v;
					res.y = best_q.y + vdir.y * max_dp_v;

					best_u.x = best_p.x + vdir.x * max_dp_v;
					best_u.y = best_p.y + vdir.y * max_dp_v;

					corners[2] = best_u;
					corners[3] = res;
				}
			}
			
			return corners;
		}
	}
}
