/*
 * Clips one polygon ring against another by tracing around both rings and switching rings at each
 * crossing point. ClipPolygon first walks each subject edge, merging its vertices and the
 * crossings found by SegPolyIntersect into one shared master list, with m_subjIndices giving the
 * subject-order positions in that list. It then adds the clip vertices and files each crossing
 * into clip order through m_clipIndices. Finally it walks from each unprocessed outside-entrance
 * crossing, switching rings at each crossing until it returns to the start, and adds each ring it
 * traces to m_clippedPolys. The m_ fields carry this state between ClipPolygon and the private
 * helpers, so one instance should run one clip at a time.
 */
using System;
using System.Collections;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace QuaneRex.Geometry
{
	/// <summary>
	/// Summary description for PolyClipper.
	/// </summary>
	public class PolyClipper
	{
		/// <summary>
		/// Output rings of the last ClipPolygon call; it is cleared at the start of each
		/// intersection pass.
		/// </summary>
		public ArrayList m_clippedPolys = new ArrayList();
		/// <summary>
		/// Master-list positions in subject-ring order, so entry n is the master index of the nth
		/// subject-side point.
		/// </summary>
		private ArrayList m_subjIndices = new ArrayList();
		/// <summary>
		/// Master-list positions in clip-ring order; a crossing appears in both this list and
		/// m_subjIndices, which is how tracing changes rings.
		/// </summary>
		private ArrayList m_clipIndices = new ArrayList();
		/// <summary>
		/// Each distinct point, matched by exact coordinates, stored once and shared by both
		/// orderings.
		/// </summary>
		private ArrayList m_masterList = new ArrayList();
		private IGCPointsCollection	m_iPolyOut;
		/// <summary>
		/// Position within m_subjIndices or m_clipIndices, chosen by m_nCurrentPoly (0 subject, 1
		/// clip).
		/// </summary>
		private int m_nCurrentIndex;
		private int m_nCurrentPoly;

		public class WAPoint
		{
			public WAPointType m_type;
			/// <summary>
			/// Position in m_clipIndices, or -1 while the point is not yet in clip order.
			/// </summary>
			public int m_clipIndex;
			/// <summary>
			/// Position in m_subjIndices, or -1 for a clip-only vertex, so such a vertex never ends
			/// a trace.
			/// </summary>
			public int m_subjIndex;
			public IGCSinglePoint m_ipnt;
			public double m_s;
			/// <summary>
			/// '1' for a plain crossing, otherwise the 'e' or 'v' code from GeomUtil.SegSegInt.
			/// </summary>
			public char m_intersectionType;

			public WAPoint(WAPointType type, int clipIndex, int subjIndex, IGCSinglePoint iPoint, double s)
			{
				m_type		 = type;
				m_clipIndex	 = clipIndex;
				m_subjIndex	 = subjIndex;
				// Builds a new GCSinglePoint from the X, Y and Z values, so later changes to the
				// caller's point do not reach this one.
				m_ipnt		 = new GCSinglePoint(iPoint.X,iPoint.Y,iPoint.Z);
				m_s			 = s;
				m_intersectionType = '1';
			}

			public WAPoint(int subjIndex, IGCSinglePoint iPoint) : this(WAPointType.Normal, -1, subjIndex, iPoint, -1)
			{
			}

			public WAPoint() : this(WAPointType.Normal, -1, -1, new GCSinglePoint(), -1)
			{
			}
		}

		/// <summary>
		/// Sorts WAPoints by m_s, smallest first; equal values compare as 0.
		/// </summary>
		public class compareByS : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				if(((WAPoint)x).m_s < ((WAPoint)y).m_s)
				{
					return(-1);
				}
				else if (((WAPoint)x).m_s > ((WAPoint)y).m_s)
				{
					return(1);
				}
				else
					return(0);
			}
		}

		public enum WAPointType
		{
			Normal,
			IntersectInside,
			IntersectOutside,
			IntersectOutsideProcessed,
			IntersectUnknown,
		}

		/// <summary>
		/// A 1 in an orientation argument makes a reversed copy of that ring. When no crossing is
		/// found and one ring holds the other's first vertex, that ring's collection (the caller's
		/// own when it was not reversed) is returned by itself.
		/// </summary>
		public void ClipPolygon(IGCPointsCollection isubj, int subjOrient, IGCPointsCollection iclip, int clipOrient, double eps, bool bInflateClipIfNeeded)
		{
			//Initialization
			bool m_bSomeIntersections = false;
			IGCPointsCollection iPolySubj, iPolyClip;

			//Subject orientation fix
			if (1 == subjOrient)	//if they are not the same go opposite
			{
				iPolySubj = new GCPointsCollection();
				for (int i=isubj.Count-1;i>=0;i--)
				{
					iPolySubj.Add(isubj[i]);
				}
			}
			else
			{
				iPolySubj = isubj;
			}

			//Clip orientation fix
			if (1 == clipOrient)	//if they are not the same go opposite
			{
				iPolyClip = new GCPointsCollection();
				for (int i=iclip.Count-1;i>=0;i--)
				{
					iPolyClip.Add(iclip[i]);
				}
			}
			else
			{
				iPolyClip = iclip;
			}

			bool bClipWasInflated = false;
			bool bClipInflationRequested;
			// Runs the intersection pass at most twice: inflation clears bInflateClipIfNeeded, so
			// a second pass cannot request it again.
			do
			{
				//CHECK FOR INTERSECTIONS
				m_clippedPolys.Clear();
				m_subjIndices.Clear();
				m_clipIndices.Clear();
				m_masterList.Clear();

				bClipInflationRequested = false;
				ArrayList alCurrSegIntersects;
				bool bPrevWasIntersection = false;
				for (int i=0;i<iPolySubj.Count;i++)
				{
					int j = GeomUtil.NextIndex(i,iPolySubj.Count);
					//Find intersection points
					alCurrSegIntersects = SegPolyIntersect(iPolySubj[i],iPolySubj[j],iPolyClip, eps);

					//Vertex case
					if (bPrevWasIntersection)
					{
						// The previous edge's end vertex was a crossing, so this edge's first
						// sorted crossing is that same point and is dropped if it is already in
						// the master list.
						if (PointIsInWAPArrayList(m_masterList,(WAPoint)alCurrSegIntersects[0]))
							alCurrSegIntersects.RemoveAt(0);
					}
					else
					{
						if(false == PointIsInWAPArrayList(alCurrSegIntersects,iPolySubj[i])) //not an intersection point
						{
							// A subject vertex that touches the clip boundary without a counted
							// crossing is stored as IntersectUnknown, so the trace will switch
							// rings there; it does not set m_bSomeIntersections.
							if(GeomUtil.PointIsOnPoly(iPolySubj[i],iPolyClip,eps)) //An on point intersection
							{
								if(!PointIsInWAPArrayList(m_masterList,iPolySubj[i]))
								{
									WAPoint tempWAPnt = new WAPoint(m_subjIndices.Count,iPolySubj[i]);
									tempWAPnt.m_type = WAPointType.IntersectUnknown;
									m_subjIndices.Add(m_masterList.Count);
									m_masterList.Add(tempWAPnt);
								}
							}
							else //not an edge case
							{
								if(!PointIsInWAPArrayList(m_masterList,iPolySubj[i]))
								{
									WAPoint tempWAPnt = new WAPoint(m_subjIndices.Count,iPolySubj[i]);
									m_subjIndices.Add(m_masterList.Count);
									m_masterList.Add(tempWAPnt);
								}
							}
						}
					}
					
					//Add all intersection points
					foreach(WAPoint wapnt in alCurrSegIntersects)
					{
						//Check if we already have this intersection
						if(PointIsInWAPArrayList(m_masterList, wapnt) == false)
						{
							m_bSomeIntersections = true;
							// The crossing takes the next subject position, which places it after
							// the edge's start vertex in subject order.
							wapnt.m_subjIndex = m_subjIndices.Count;
							m_subjIndices.Add(m_masterList.Count);
							m_masterList.Add(wapnt);
						}
					}
					// If the end vertex is itself a crossing, the next edge skips adding it as a
					// plain vertex.
					bPrevWasIntersection = PointIsInWAPArrayList(alCurrSegIntersects,iPolySubj[j]);
				}

				bClipWasInflated = false;
				if (bInflateClipIfNeeded)
				{
					foreach(WAPoint wapnt in m_masterList)
					{
						// An edge or vertex touch ('e' or 'v') asks for the clip ring to be
						// inflated by 3*eps, and then the whole pass runs again.
						if ('e' == wapnt.m_intersectionType || 'v'== wapnt.m_intersectionType)
						{
							bClipWasInflated = true;
							break;
						}
					}

					if (bClipWasInflated)
					{
						GeomUtil.InflatePolygon(iPolyClip, 3*eps, eps);
						bInflateClipIfNeeded = false;
						bClipInflationRequested = true;
					}
				}
			}while (bClipInflationRequested);

			// With no outside-entrance crossing there is nothing to start a trace from, so
			// containment is decided by testing only the first vertex of each ring.
			if(false == m_bSomeIntersections || false == StartingPointsInMasterList())//no intersections or no starting points
			{
				//check if clip ring is in subject ring or vice versa

				if(GeomUtil.PointInPoly(iPolyClip[0],iPolySubj))//Entire clip ring inside subject
				{
					m_clippedPolys.Add(iPolyClip);
					return;
				}
				else if(GeomUtil.PointInPoly(iPolySubj[0],iPolyClip))//entire subject inside clip
				{
					m_clippedPolys.Add(iPolySubj);
					return;
				}
				else //no intersections and not one inside the other
					return;
			}
			
			//Stitching of clipping objects
			//Stage 1 collect all clipping points
			//add all clip points on polygon
			for (int i=0;i<iPolyClip.Count;i++)
			{
				// A clip vertex that already matches a master point is not added here; it enters
				// clip order only if it is a crossing picked up by the edge filter below.
				if(false == PointIsInWAPArrayList(m_masterList,iPolyClip[i]))
				{
					WAPoint tempWAPnt = new WAPoint(WAPointType.Normal,m_clipIndices.Count,-1,iPolyClip[i],-1);
					m_clipIndices.Add(m_masterList.Count);
					m_masterList.Add(tempWAPnt);
				}

				int j = GeomUtil.NextIndex(i,iPolyClip.Count);
				
				//build up original point interval contains filter
				int k = 0;
				ArrayList alTemp = new ArrayList();
				foreach(WAPoint wapnt in m_masterList)
				{
					// Only points not yet in clip order qualify, so a crossing at a shared clip
					// vertex gets one clip position, not two.
					if(-1 == wapnt.m_clipIndex)
					{
						if(wapnt.m_type == WAPointType.IntersectInside || wapnt.m_type == WAPointType.IntersectOutside || wapnt.m_type == WAPointType.IntersectUnknown)
						{
							if(GeomUtil.Between(iPolyClip[i],iPolyClip[j],wapnt.m_ipnt,eps))
							{
								//add in sorted order
								WAPoint tempWAPoint = new WAPoint(); 
								// The temporary point reuses m_subjIndex to hold master position k
								// and m_s to hold the squared distance from the edge start.
								// Example: on an edge from (0,0) to (10,0), crossings at (7,0) and
								// (2,0) get 49 and 4, so (2,0) is filed first.
								tempWAPoint.m_subjIndex = k;
								tempWAPoint.m_s = GeomUtil.DistSqd(iPolyClip[i],wapnt.m_ipnt);
								alTemp.Add(tempWAPoint);
							}
						}
					}
					k++;
				}
				//Insert into array list appropriately ordered
				alTemp.Sort(new compareByS());

				//Build up sorted stitch list
				foreach(WAPoint wapnt in alTemp)
				{
					((WAPoint)m_masterList[wapnt.m_subjIndex]).m_clipIndex = m_clipIndices.Add(wapnt.m_subjIndex);
				}
			}

			int iStartSubjIndex;
			WAPoint curWAPnt;
			do
			{
				//Stage 3 Trace through
				iStartSubjIndex = -1; // Ensure no false positive, due to modification
				// The first pass only takes an outside crossing of type '1', or one that passes
				// the next-entry test; the second pass takes any remaining IntersectOutside point.
				for (int i=0;i<2 && -1 == iStartSubjIndex;i++) //courtesy pass then try pass
				{
					//Looking for an outside entrance intersection
					foreach (WAPoint wapnt in m_masterList)
					{
						if(1 == i && wapnt.m_type == WAPointType.IntersectOutside)
						{
							iStartSubjIndex = wapnt.m_subjIndex;
							break;
						}
						else if (wapnt.m_type == WAPointType.IntersectOutside)
						{
							if(wapnt.m_intersectionType == '1')
							{
								iStartSubjIndex = wapnt.m_subjIndex;
								break;
							}
							else if(((WAPoint)m_masterList[GeomUtil.NextIndex(wapnt.m_subjIndex,m_subjIndices.Count)]).m_intersectionType == '1')
							{
								iStartSubjIndex = wapnt.m_subjIndex;
								break;
							}
						}
					}
				} 

				//Start at it and trace around
				if(-1 != iStartSubjIndex)
				{
					m_nCurrentIndex = iStartSubjIndex; 
					m_nCurrentPoly = 0;
					m_iPolyOut = new GCPointsCollection();
					curWAPnt = CurrentWAPoint();
					// The start is marked before the loop, so its first time through the switch
					// takes the default branch and moves along the subject instead of switching
					// rings.
					MarkWAPointAsProcessed(curWAPnt);
					do
					{
						m_iPolyOut.Add(curWAPnt.m_ipnt);
						//should be an intersect point find next point
						switch(curWAPnt.m_type)
						{
							// At a crossing the trace changes rings and moves to the entry after
							// this point in the other ring's order.
							case WAPointType.IntersectInside:
							case WAPointType.IntersectOutside:
							case WAPointType.IntersectUnknown:
								//Flip polygons
								if(m_nCurrentPoly == 0)
								{
									m_nCurrentPoly = 1;
									m_nCurrentIndex = GeomUtil.NextIndex(curWAPnt.m_clipIndex, m_clipIndices.Count);
								}
								else
								{
									m_nCurrentPoly = 0;
									m_nCurrentIndex = GeomUtil.NextIndex(curWAPnt.m_subjIndex, m_subjIndices.Count);
								}
								break;
							default:
								//Normal point
								if(m_nCurrentPoly == 0)
								{
									m_nCurrentIndex = GeomUtil.NextIndex(m_nCurrentIndex,m_subjIndices.Count);
								}
								else
								{
									m_nCurrentIndex = GeomUtil.NextIndex(m_nCurrentIndex,m_clipIndices.Count);
								}
								break;
						}
						//Mark current point unavailable see if start has been reached

						MarkWAPointAsProcessed(curWAPnt);
						curWAPnt = CurrentWAPoint();
					}while(curWAPnt.m_subjIndex != iStartSubjIndex);
					
					if(m_iPolyOut.Count > 0)
					{
						m_clippedPolys.Add(m_iPolyOut);
					}
				}
			}
			while(iStartSubjIndex > -1);
		}



		/// <summary>
		/// Reports whether any unprocessed outside-entrance crossing exists to start a trace from.
		/// </summary>
		private bool StartingPointsInMasterList()
		{				
			foreach (WAPoint wapnt in m_masterList)
			{
				if (wapnt.m_type == WAPointType.IntersectOutside) //Looking for an outside entrance intersection
				{
					return(true);
				}
			}
			return(false);
		}


		/// <summary>
		/// The change is made through the subject index list, which reaches the same master entry
		/// that waPnt is.
		/// </summary>
		private void MarkWAPointAsProcessed(WAPoint waPnt)
		{
			if (waPnt.m_type == WAPointType.IntersectOutside)
			{
				((WAPoint)m_masterList[(int)m_subjIndices[waPnt.m_subjIndex]]).m_type = WAPointType.IntersectOutsideProcessed;
			}
		}

		/// <summary>
		/// Returns the point at m_nCurrentIndex in the ring chosen by m_nCurrentPoly, or null for
		/// any other ring value.
		/// </summary>
		private WAPoint CurrentWAPoint()
		{
			switch(m_nCurrentPoly)
			{
				case 0:
					return(waPntFromSubjIndex(m_nCurrentIndex));
				case 1:
					return(waPntFromClipIndex(m_nCurrentIndex));
				default:
					return(null);
			}
		}

		private WAPoint waPntFromSubjIndex(int subjIndex)
		{
			return(WAPoint)m_masterList[(int)m_subjIndices[subjIndex]];
		}

		private IGCSinglePoint PointFromSubjIndex(int subjIndex)
		{
			return(waPntFromSubjIndex(subjIndex).m_ipnt);
		}

		private WAPoint waPntFromClipIndex(int clipIndex)
		{
			return(WAPoint)m_masterList[(int)m_clipIndices[clipIndex]];
		}

		private IGCSinglePoint PointFromClipIndex(int clipIndex)
		{
			return(waPntFromClipIndex(clipIndex).m_ipnt);
		}


		/// <summary>
		/// Compares X, Y and Z exactly, without eps, so nearly equal points count as different.
		/// </summary>
		public static bool PointIsInWAPArrayList(ArrayList list, IGCSinglePoint p)
		{
			foreach (WAPoint wapnt in list)
			{
				if (wapnt.m_ipnt.X == p.X && wapnt.m_ipnt.Y == p.Y && wapnt.m_ipnt.Z == p.Z)
					return(true);
			}
			return(false);
		}
		public static bool PointIsInWAPArrayList(ArrayList list, WAPoint p)
		{
			foreach (WAPoint wapnt in list)
			{
				if (wapnt.m_ipnt.X == p.m_ipnt.X && wapnt.m_ipnt.Y == p.m_ipnt.Y && wapnt.m_ipnt.Z == p.m_ipnt.Z)
					return(true);
			}
			return(false);
		}

		/// <summary>
		/// Returns the crossings of segment a→b with every edge of the ring, sorted by the sN value
		/// from GeomUtil.SegSegInt. Each point is stored once, by exact coordinates.
		/// </summary>
		public static ArrayList SegPolyIntersect(IGCSinglePoint a, IGCSinglePoint b, IGCPointsCollection iPoints, double eps)
		{
			IGCSinglePoint igcOut;
			double sN;

			ArrayList al = new ArrayList();
			
			for (int i=0;i<iPoints.Count;i++)
			{
				int j = GeomUtil.NextIndex(i,iPoints.Count);
				char c = GeomUtil.SegSegInt(a,b,iPoints[i],iPoints[j],out igcOut,out sN,eps);
				if ('1' == c || 'e' == c || 'v' == c)
				{
					if(!(PointIsInWAPArrayList(al,igcOut)))
					{
						WAPoint tpnt = new WAPoint();
						tpnt.m_ipnt = igcOut;
						tpnt.m_s = sN;
						if (c=='1')
						{
							// For a plain crossing, the direction is set by which side of a→b the
							// clip edge's end vertex is on: Left means outside entrance.
							if(GeomUtil.Left(a,b,iPoints[j]))
							{
								tpnt.m_type = WAPointType.IntersectOutside;
							}
							else
							{
								tpnt.m_type = WAPointType.IntersectInside;
							}
						}
						else
						{
							tpnt.m_intersectionType = c;
							//c is e or v indicating an on point case and a bittersweet intersection
							if ( Math.Abs(GeomUtil.Area2(a,b,iPoints[j])) < eps)
							{
								//We have a point over point case
								//Treat the polygon as if it didn't have this point
								int h = GeomUtil.PrevIndex(i, iPoints.Count);
								if (GeomUtil.Left(a,b,iPoints[h]))
								{
									tpnt.m_type = WAPointType.IntersectInside;
								}
								else
								{
									tpnt.m_type = WAPointType.IntersectOutside;
								}
							}
							else if(GeomUtil.Left(a,b,iPoints[j]))
							{
								tpnt.m_type = WAPointType.IntersectOutside;
							}
							else
							{
								tpnt.m_type = WAPointType.IntersectInside;
							}
						}
						al.Add(tpnt);
					}
				}
			}
			//sort s parameter arraylist add point to s sorted list
			if(al.Count > 1)
			{
				al.Sort(new compareByS());
			}
			return(al);
		}
	}
}
