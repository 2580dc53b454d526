/*
 * A quadtree indexes segment IDs by micro-tile: Init sizes a power-of-two grid of square tiles
 * around a padded world box, and world points map to column/row indices. AddSegment turns each
 * segment's tile origins into indices, widens them by the overedge, turns each index into a path
 * of quadrant digits, merges complete sibling groups, and stores the ID in leaf nodes.
 * GetSegmentIDs walks the same digit paths from the root to return the IDs stored for a tile. All
 * nodes live in one list and refer to each other by list index, with the root at index 0; Init
 * must run before any add or query.
 */
using System;
using System.Collections;

namespace QuaneRex.qtreeLib
{
	[Serializable]
	public class GCQuadTree
	{
		/// <summary>
		/// Column and row of a micro-tile in the grid, after the centring offsets from Init have
		/// been added.
		/// </summary>
		public struct mtileIndices
		{
			public int c;
			public int r;
			public mtileIndices(int c, int r) { this.c = c; this.r = r; }
		}

		/// <summary>
		/// World coordinates of a micro-tile origin (AddSegment).
		/// </summary>
		public struct mtileOrigin
		{
			public double x;
			public double y;
			public mtileOrigin(double x, double y) { this.x = x; this.y = y; }
		}

		/// <summary>
		/// A LINK node's aIDs holds four child indices into m_alNodes, one per quadrant digit. A
		/// LEAF node's aIDs holds segment IDs. An UNINIT node has none.
		/// </summary>
		[Serializable]
		private class node
		{
			public NodeType type;
			public int[] aIDs;
			public node()
			{
				type = NodeType.UNINIT;
				aIDs = null;
			}
		}

		private enum NodeType : byte {UNINIT=0, LINK=1, LEAF=2 }

		/// <summary>
		/// Number of quadrant digits in every full path; the grid is 2^depth tiles on a side.
		/// </summary>
		private int m_nDepth;
		private double m_dXoff, m_dYoff;
		/// <summary>
		/// Whole-tile shifts that centre the used columns and rows inside the power-of-two grid.
		/// </summary>
		private int m_nXoff, m_nYoff;
		private double m_dMicrotileSize; 
		private double m_dOneOverMTSize;
		/// <summary>
		/// Largest valid column or row index, 2^depth - 1.
		/// </summary>
		private int m_nMaxQTIndex;
		private ArrayList m_alNodes = new ArrayList();

				/// <summary>
				/// Adds the root, which must stay at index 0 because AddLeaf and GetSegmentIDs both
				/// start there.
				/// </summary>
				public GCQuadTree()
		{
			node n = new node();
			m_alNodes.Add(n);
		}
		public int depth {get{return m_nDepth;}}

		/// <summary>
		/// Descends from the grid centre, halving the step each level: column below centre and row
		/// below gives '2', column below and row not below gives '0', column not below and row
		/// below gives '3', otherwise '1'. Example, depth 2: centre (2,2), tile (1,3) gives '0' and
		/// moves to (1,3), then neither is below, giving '1', so the path is "01".
		/// </summary>
		public string GenQTPath(mtileIndices ndx)
		{
			string s = "";
			int c, r;
			int o = (m_nMaxQTIndex + 1) >> 1;
			c=r=o;
			for(int i=0;i<m_nDepth;i++)
			{
				o >>= 1;
				if(ndx.c<c)
				{
					if(ndx.r<r)
					{
						c -= o;
						r -= o;
						s += '2';
					}
					else
					{
						c -= o;
						r += o;
						s += '0';
					}
				}
				else
				{
					if(ndx.r<r)
					{
						c += o;
						r -= o;
						s += '3';
					}
					else
					{
						c += o;
						r += o;
						s += '1';
					}
				}
			}
			return s;
		}
		/// <summary>
		/// Same digits as GenQTPath but as ints, so they can index a LINK node's child array
		/// directly.
		/// </summary>
		public int[] GenQTPathInt(mtileIndices ndx)
		{
			int[] s = new int[m_nDepth];
			int c, r;
			int o = (m_nMaxQTIndex + 1) >> 1;
			c=r=o;
			for(int i=0;i<m_nDepth;i++)
			{
				o >>= 1;
				if(ndx.c<c)
				{
					if(ndx.r<r)
					{
						c -= o;
						r -= o;
						s[i] = 2;
					}
					else
					{
						c -= o;
						r += o;
						s[i] = 0;
					}
				}
				else
				{
					if(ndx.r<r)
					{
						c += o;
						r -= o;
						s[i] = 3;
					}
					else
					{
						c += o;
						r += o;
						s[i] = 1;
					}
				}
			}
			return s;
		}


		/// <summary>
		/// Walks the path from node ndx, one digit per level, and creates four children at any node
		/// it passes through. Returns -1 when the target is the whole tree or is already
		/// subdivided, so the caller must add the four child paths instead. Otherwise it returns 0.
		/// </summary>
		private int AddLeaf(string path, int ndx, int[] anIDs)
		{
 			int nBlocked = 0;
			int j;
			node n = (node) m_alNodes[ndx];
			if(n.type==NodeType.UNINIT) // will need to add nodes
			{
				j=m_alNodes.Count;
				n.aIDs = new int[4];
				for(int i=0;i<4;i++)
				{
					m_alNodes.Add(new node());
					n.aIDs[i] = j++;
				}
				n.type = NodeType.LINK;
			}
			else if(n.type==NodeType.LEAF)
			{
				// Splitting a leaf gives all four new children the same copy of its IDs, so the
				// area keeps its IDs while getting finer.
				int[] t = new int[n.aIDs.Length];
				n.aIDs.CopyTo(t, 0);
				j=m_alNodes.Count;
				n.aIDs=new int[4];
				for(int i=0;i<4;i++)
				{
					m_alNodes.Add(new node());
					n.aIDs[i] = j++;
					((node) m_alNodes[n.aIDs[i]]).type = NodeType.LEAF;
					((node) m_alNodes[n.aIDs[i]]).aIDs = t;
				}
				n.type = NodeType.LINK;
			}

			// Takes off the first digit and goes on in that child.
			if(path.Length>1)
			{
				string s = path.Substring(1,path.Length-1);
				j = n.aIDs[Convert.ToInt32(path[0].ToString())];
				nBlocked = AddLeaf(s, j, anIDs);
			}
			else if(path.Length==0)
			{
				nBlocked = -1;	// the whole tree: AddSegment goes on with the four quadrants
			}
			else						
			{	
				j = n.aIDs[Convert.ToInt32(path[0].ToString())];
				node m = (node) m_alNodes[j];
				// The target already has children, so the IDs cannot sit here and must be pushed
				// one level down.
				if(m.type==NodeType.LINK)
					nBlocked=-1;
				else
				{
					// The leaf takes the caller's array by reference. A later addition builds a
					// new combined array instead of writing into it, so leaves that share the
					// array stay correct.
					if(m.aIDs==null)
					{
						m.aIDs = anIDs;
					}
					else
					{
						int[] t = new int[m.aIDs.Length+anIDs.Length];
						m.aIDs.CopyTo(t, 0);
						anIDs.CopyTo(t, m.aIDs.Length);
						m.aIDs = t;
					}
					m.type = NodeType.LEAF;
				}
			}
			return nBlocked;
		}
		/// <summary>
		/// Indices outside 0..m_nMaxQTIndex, or a walk that reaches an UNINIT node, give a
		/// one-element array holding 0. A LEAF returns the node's own stored array, so the caller
		/// must not change it.
		/// </summary>
		public int[] GetSegmentIDs(mtileIndices mtNdx)
		{
			int[] segs = new int[1];
			segs[0]=0;
			// check to see if we're outside the tree  simplest query, just return uninit list
			if(mtNdx.c>m_nMaxQTIndex || mtNdx.r>m_nMaxQTIndex || mtNdx.c<0 || mtNdx.r<0)
				return segs;

			// QT path is guaranteed inside the tree

			int[] qtPath;
			qtPath = GenQTPathInt(mtNdx);

			int nIndex=0;
			for(int i=0; i<=qtPath.Length; i++)
			{
				node n = (node) m_alNodes[nIndex];
				switch(n.type)
				{
					case NodeType.UNINIT:
						return segs;
					case NodeType.LINK:
						nIndex = n.aIDs[qtPath[i]];
						break;
					case NodeType.LEAF:
						segs = n.aIDs;
						i=qtPath.Length;   // breaks loop
						break;
				}
			}

			return segs;
		}

		/// <summary>
		/// All three serializations write into the same stream, so each printed length includes the
		/// nodes written before it.
		/// </summary>
		public void printInfo()
		{
			// node info
			Console.WriteLine(String.Format("qt depth={0}, nodes={1}", m_nDepth, m_alNodes.Count)); 
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bfd = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		
			foreach (node n1 in m_alNodes)
			{
				if (n1.type == NodeType.UNINIT)
				{
					bfd.Serialize(ms, n1);
					Console.WriteLine("UNINIT size: " + ms.Length.ToString());
					break;
				}
			}
			foreach (node n2 in m_alNodes)
			{
				if (n2.type == NodeType.LINK)
				{
					bfd.Serialize(ms, n2);
					Console.WriteLine("LINK size: " + ms.Length.ToString());
					break;
				}
			}
			foreach (node n5 in m_alNodes)
			{
				if (n5.type == NodeType.LEAF)
				{
					bfd.Serialize(ms, n5);
					Console.WriteLine("LEAF size: " + ms.Length.ToString());
					break;
				}
			}
		}

	
		/// <summary>
		/// Example: tile 10, top 100, left 0, right 95, bottom 0, overedge 5. The padding rounds up
		/// to 10, giving a box from -10 to 105 by -10 to 110. That is 12 by 12 tiles, so depth 4,
		/// grid 16, max index 15.
		/// </summary>
		public void Init(double dMicrotileSize, double dTop, double dLeft, double dRight, double dBottom, double dMaxOveredge)
		{
			m_dMicrotileSize = dMicrotileSize;
			m_dOneOverMTSize = 1.0/dMicrotileSize;
			int nCols, nRows;
			
			double dOF = Math.Ceiling(dMaxOveredge/m_dMicrotileSize)*m_dMicrotileSize;
			dTop   += dOF;
			dLeft  -= dOF;
			dRight += dOF;
			dBottom-= dOF;

			nCols = (int) Math.Ceiling((dRight-dLeft)/dMicrotileSize);
			nRows = (int) Math.Ceiling((dTop-dBottom)/dMicrotileSize);

			int n = 1;  // n is largest qt Index
			int m = Math.Max(nCols,nRows);
			m_nDepth = 0;
			while(n<m)
			{
				n <<=1;
				m_nDepth++;
			}
			m_nMaxQTIndex = n-1;

			m_dXoff = dLeft;
			m_dYoff = dBottom;
			// With the example numbers, the offset is ceil((16-12)*0.5) = 2, leaving two spare
			// tiles on the low side.
			m_nXoff = (int) Math.Ceiling((n-nCols)*0.5);
			m_nYoff = (int) Math.Ceiling((n-nRows)*0.5);
		}

		public int[] GetSegmentIDs(double dX, double dY)
		{
			int nX, nY;
			convertToQTIndices(dX, dY, out nX, out nY);
			return GetSegmentIDs(new mtileIndices(nX, nY));
		}
		/// <summary>
		/// Floor is used for values at or below zero, so -0.2 becomes -1, not 0. Example: with left
		/// -10, tile 10 and offset 2, x = -12 gives -0.2, then -1, then column 1.
		/// </summary>
		private void convertToQTIndices(double dX, double dY, out int nX, out int nY)
		{
			double dColTmp = (dX - m_dXoff) * m_dOneOverMTSize;
			double dRowTmp = (dY - m_dYoff) * m_dOneOverMTSize;

			// For negative coordinates (which seem to result from
			// the reprojection),
			// have to adjust the tmp value such that 
			// rounding to int doesn't truncate toward 0
			if (dColTmp > 0)
			{
				nX = (int)(dColTmp) + m_nXoff;
			}
			else
			{
				nX = (int)Math.Floor(dColTmp) + m_nXoff;
			}

			if (dRowTmp > 0)
			{
				nY = (int)(dRowTmp) + m_nYoff;
			}
			else
			{
				nY = (int)Math.Floor(dRowTmp) + m_nYoff;
			}
		}
		public double MicrotileSize{get{return m_dMicrotileSize;}}
		/// <summary>
		/// The overedge is rounded up to whole tiles before widening. The same one-element ID array
		/// is handed to every leaf this segment reaches.
		/// </summary>
		public void AddSegment(int nID, mtileOrigin[] aOrigins, double dOveredge)
		{
			// convert origins to QT indices
			ArrayList al = new ArrayList();
			mtileIndices ndx;
			foreach(mtileOrigin mto in aOrigins)
			{
				convertToQTIndices(mto.x, mto.y, out ndx.c, out ndx.r);
				al.Add(ndx);
			}

			// then fatten the boundary if necessary and replace aIndices with new array
			int nPad = (int) Math.Ceiling(dOveredge/m_dMicrotileSize);
			if(nPad!=0)
				expandBoundary(ref al, nPad);

			// convert indices to qt path
			ArrayList alQTPaths = new ArrayList();
			foreach(mtileIndices i in al)
			{
				alQTPaths.Add(GenQTPath(i));
			}

			// simplify path list by replacing grouped points with their parent
			simplifyQTPathList(alQTPaths);

			// add node and segment ID to data structure
			int[] aID = new int[1];
			aID[0]=nID; // SegmentID
			int j;
			string s;
			// Count is read again on each pass, so child paths added after a -1 are handled later
			// in this same loop.
			for(j=0;j<alQTPaths.Count;j++)
			{
				s = (string) alQTPaths[j];
			
				if(AddLeaf(s, 0, aID)==-1)
				{
					alQTPaths.Add(s+'0');
					alQTPaths.Add(s+'1');
					alQTPaths.Add(s+'2');
					alQTPaths.Add(s+'3');
				}
			}
		}

		/// <summary>
		/// Grows the set of tiles by nPad in every direction, giving a square around each tile. It
		/// first widens rows within each column, then widens columns within each row. Ranges are
		/// clipped at 0, and each index appears once per column or row.
		/// </summary>
		private void expandBoundary(ref ArrayList alIndices, int nPad)
		{
			// structure into two lists 
			// the first, alCols is a list of col numbers
			// the second, corresponding alRows, is a list of lists of row numbers
			// so: alCols = {1,2,4,5}
			// and alRows = {{5,6,7,8,9},{3,4,7,8,9},{3,7,8,9},{3,6,7,8,9}}
			//   the first list corresponds to microtiles at col 1, rows (5,6,7,8,9)
			//   the second list to col 2, at rows (3,4,7,8,9)
			//   the third list to col 4, at rows (3,7,8,9)
			//   the fourth list to col 5, at rows (3,6,7,8,9)
			ArrayList alCols = new ArrayList();
			ArrayList alRows = new ArrayList();
			int nIndex;
			foreach(mtileIndices i in alIndices)
			{
				nIndex = alCols.IndexOf(i.c);
				if(nIndex==-1) // col not in the list 
				{
					nIndex = alCols.Count;
					alCols.Add(i.c);
					alRows.Add(new ArrayList());
				}
				((ArrayList)alRows[nIndex]).Add(i.r);
			}

			// expand rows
			int nLastRow, nStart, nEnd, nj;
			ArrayList alTmp;

			ArrayList alTmpList = new ArrayList();
			foreach(ArrayList alCol in alRows)
			{
				// sort alRows
				alTmp = new ArrayList();
				alCol.Sort();
				nLastRow = (int)alCol[0];
				nStart = Math.Max(nLastRow-nPad, 0);
				nEnd = Math.Min(nLastRow+nPad, m_nMaxQTIndex);
				nj = nStart;
				for(; nj<=nEnd; nj++)
				{
					alTmp.Add(nj);
				}
				// Example, pad 1, rows {5,6,9}: first range 4..6 and nj=7. Row 6 is next in
				// sequence, so 7 is added. Row 9 breaks the run, so a new range 8..10 starts,
				// giving 4..10.
				for(int j=1;j<alCol.Count;j++)
				{
					if((int)alCol[j] == ++nLastRow) // successful
					{
										alTmp.Add(nj++);
					}
					else  // missed, start a new list
					{
						nLastRow = (int) alCol[j];
						// Starting no lower than nj stops the new range from repeating numbers
						// already added.
						nStart = Math.Max(nLastRow-nPad, nj);
						nEnd = Math.Min(nLastRow+nPad, m_nMaxQTIndex);
						nj = nStart;
						for(; nj<=nEnd; nj++)
						{
						alTmp.Add(nj);
						}
					}
				}
				alTmpList.Add(alTmp);
				
			}	
			alIndices.Clear();
			foreach(ArrayList al in alTmpList)
			{
				// ArrayList compares lists by reference, so IndexOf finds this list's own
				// position, which is the same as its column's position in alCols.
				int nCol = alTmpList.IndexOf(al);
				foreach(int i in al)
				{
					mtileIndices m = new mtileIndices((int)alCols[nCol], i);
					alIndices.Add(m);
				}
			}

			
			// expand cols

			alCols = new ArrayList();
			alRows = new ArrayList();
			// Second pass with the roles swapped: alCols now holds row numbers and each inner list
			// holds column numbers.
			foreach(mtileIndices i in alIndices)
			{
				nIndex = alCols.IndexOf(i.r);
				if(nIndex==-1) // row not in the list 
				{
					nIndex = alCols.Count;
					alCols.Add(i.r);
					alRows.Add(new ArrayList());
				}
				((ArrayList)alRows[nIndex]).Add(i.c);
			}
			ArrayList alCols2 = new ArrayList();
			foreach(ArrayList alCol in alRows)
			{
				// sort alRows
				alTmp = new ArrayList();
				alCol.Sort();
				nLastRow = (int)alCol[0];
				nStart = Math.Max(nLastRow-nPad, 0);
				nEnd = Math.Min(nLastRow+nPad, m_nMaxQTIndex);
				nj = nStart;
				for(; nj<=nEnd; nj++)
				{
					alTmp.Add(nj);
				}
				for(int j=1;j<alCol.Count;j++)
				{
					if((int)alCol[j] == ++nLastRow) // successful
					{
					alTmp.Add(nj++);
					}
					else  // missed, start a new list
					{
						nLastRow = (int) alCol[j];
						nStart = Math.Max(nLastRow-nPad, nj);
						nEnd = Math.Min(nLastRow+nPad, m_nMaxQTIndex);
						nj = nStart;
						for(; nj<=nEnd; nj++)
						{
						alTmp.Add(nj);
						}
					}
				}
				alCols2.Add(alTmp);
			}
			
			alIndices.Clear();
			foreach(ArrayList alRow in alCols2)
			{
				nIndex = alCols2.IndexOf(alRow);
				foreach(int i in alRow)
				{
					mtileIndices mt;
					mt.r = (int)alCols[nIndex];
					mt.c = i;
					alIndices.Add(mt);
				}
			}
		}

		/// <summary>
		/// Sorting puts the siblings p0, p1, p2 and p3 next to each other. A merged parent sorts
		/// just before its former children, so the order holds between passes.
		/// </summary>
		private void simplifyQTPathList(ArrayList alQTPaths)
		{
			alQTPaths.Sort();
			bool bWasSimplified;
			do
			{
				simplifyOneLevel(ref alQTPaths, out bWasSimplified);
			}while(bWasSimplified);
		}

		/// <summary>
		/// Merges four entries only when they sit next to each other with the same prefix and end
		/// in 0, 1, 2 and 3 in order. Any break, including a repeated entry, resets the count.
		/// </summary>
		private void simplifyOneLevel(ref ArrayList alQTPaths, out bool bSimplified)
		{
			int j=0;
			int nCount=-1;
			int len;
			string s;
			string sLast="";
			bSimplified=false;
			while(j<alQTPaths.Count)
			{
				s = (string) alQTPaths[j];
				len = s.Length;
				if(len==0)
				{
					j++;
					continue;
				}
				if(s[len-1]=='0')
				{
					nCount=1;
					sLast = s.Substring(0,len-1);
				}
				else
				{
					// After a reset nCount is -1, and "-1" never matches a single digit, so a path
					// not ending in '0' cannot start a group.
					if(s[len-1].ToString()==nCount.ToString())
					{
						if(s.Substring(0,len-1).CompareTo(sLast)==0)
						{
							if(nCount==3)
							{
								// The parent takes the '3' entry's place and its three siblings
								// are removed. It is only checked again on the next pass.
								alQTPaths[j]=sLast;
								alQTPaths.RemoveRange(j-3,3);
								// A merge into the empty root path cannot go higher, so this does
								// not ask for another pass.
								if(sLast.Length==0)
									bSimplified=false;
								else
									bSimplified=true;
								nCount=-1;
								sLast="";
							}
							else
								nCount++;
						}
					}
					else
					{
						nCount=-1;
						sLast="";
					}
				}
				j++;
			}
		}
	}
}
