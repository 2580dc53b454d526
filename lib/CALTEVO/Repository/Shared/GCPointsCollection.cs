/*
 * Stores points in a growable array with a separate count of used slots, and widens the X and Y
 * bounds as each point arrives. PointsEnumerator walks that array only up to the used count by
 * reading the collection's public fields directly, so it works on the live array rather than a
 * snapshot. Add grows the array in fixed steps before storing a point; Clear resets the bounds,
 * the count and the storage. Add, Clear and every constructor set Modified to true, and only the
 * property setter clears it.
 */
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
	#region PointsEnumerator

	/// <summary>
	/// This class implements an enumerator class used specifically for iterating GCPointCollections:
	/// </summary>
	[Serializable]
	public class PointsEnumerator : IEnumerator
	{
		#region Variables
		private int nIndex;
		private GCPointsCollection collection;
		#endregion Variables

		#region Constructor
		public PointsEnumerator(GCPointsCollection coll)
		{
			collection = coll;
			// Starts before the first item, so the first MoveNext lands on index zero.
			nIndex = -1;
		}
		#endregion Constructor

		#region IEnumerator Stuff

		public bool MoveNext()
		{
			nIndex++;
			// Compares against the used count rather than the array length, so spare trailing
			// slots are never visited.
			return(nIndex < collection.m_nPointsUsed );
		} 

		object IEnumerator.Current
		{ 
			get 
			{ 
				return (collection.m_points[nIndex]); 
			} 
		} 

		public void Reset ()
		{
			nIndex = -1;
		}

		#endregion IEnumerator Stuff
	}
	#endregion PointsEnumerator

	/// <summary>
	/// This class implements the methods specific to a collection of Points.
	/// </summary>
	/// 
	#region GCPointsCollection Class

	[Serializable]
	public class GCPointsCollection : IGCPointsCollection, IEnumerable
	{
		private const int POINT_ALLOC_INCREMENT = 128;

		#region Bounds Things
		/// <summary>
		/// Empty bounds start inverted, with min at MaxValue and max at MinValue, so the first
		/// point added replaces all four.
		/// </summary>
		private double	m_dfXMin = double.MaxValue;
		private double	m_dfXMax = double.MinValue;
		private double	m_dfYMin = double.MaxValue;
		private double	m_dfYMax = double.MinValue;
		#endregion Bounds Things

		#region Computed Bounds Properties
		public double XMin
		{
			get {return m_dfXMin; }
		}

		public double XMax
		{
			get {return m_dfXMax; }
		}

		public double YMin
		{
			get {return m_dfYMin; }
		}

		public double YMax
		{
			get {return m_dfYMax; }
		}

		private void InitializeBounds()
		{
			m_dfXMin = double.MaxValue;
			m_dfXMax = double.MinValue;
			m_dfYMin = double.MaxValue;
			m_dfYMax = double.MinValue;
		}
		#endregion Computed Bounds Properties

		private bool		m_bModified = false;

		#region Modified Flag Methods
		public bool Modified
		{
			get
			{
				return m_bModified;
			}
			set
			{
				m_bModified = value;
			}
		}
		#endregion Modified Flag Methods

		#region IPointsCollection Stuff

		//*******MEMBER VARIABLES**********
		public IGCSinglePoint[] m_points;
		/// <summary>
		/// Number of leading slots in m_points that hold points; any slots after it are spare
		/// capacity.
		/// </summary>
		public int m_nPointsUsed;


		public int Add(IGCSinglePoint value) 
		{
			m_bModified = true;
			// Growth is linear: a full array of 4 becomes 132, then 260, and each growth copies
			// every existing entry.
			if (m_nPointsUsed == m_points.Length) 
            {
				//need to resize the m_points array...
				// We need to increment in a linear fashion...
				IGCSinglePoint[] newPts = new IGCSinglePoint[m_points.Length+POINT_ALLOC_INCREMENT];

				//Now transfer the old to the new.
				int i = 0;
				foreach (IGCSinglePoint pt in m_points)
				{
					newPts[i] = pt;
					i++;
				}

				//Now set m_points to our new, enlarged points array
				m_points = newPts;
            }

			// Bounds only ever widen here; only Clear or a constructor resets them.
			if (value.X > m_dfXMax)
				m_dfXMax = value.X;

			if (value.X < m_dfXMin)
				m_dfXMin = value.X;

			if (value.Y > m_dfYMax)
				m_dfYMax = value.Y;

			if (value.Y < m_dfYMin)
				m_dfYMin = value.Y;

			m_points[m_nPointsUsed] = value;
			m_nPointsUsed++;

			// Returns the index of the new point, for example 0 for the first point added.
			return(m_nPointsUsed - 1);
		}

		public PointsEnumerator GetEnumerator() 
		{
			return(new PointsEnumerator(this));
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator) GetEnumerator();
		}


		public IGCSinglePoint this[int index]
		{
			get
			{
				return m_points[index];
			}
		}


		public void Clear()
		{
			InitializeBounds();
			m_bModified = true;
			m_nPointsUsed = 0;
			// Replaces the storage with a fresh four-slot array instead of emptying the old one.
			m_points = new IGCSinglePoint[4];
		}

		public int Count
		{
			get { return m_nPointsUsed; }
		}

		#endregion IPointsCollection Stuff


		public GCPointsCollection(GCSinglePoint[] pts)
		{
			InitializeBounds();
			m_bModified = true;
			// The array is sized exactly to pts, so the first Add after this constructor grows it
			// by 128 slots.
			m_nPointsUsed = pts.Length;
			m_points = new IGCSinglePoint[pts.Length];
			int i = 0;
			foreach(GCSinglePoint pt in pts)
			{
				if (pt.X > m_dfXMax)
					m_dfXMax = pt.X;

				if (pt.X < m_dfXMin)
					m_dfXMin = pt.X;

				if (pt.Y > m_dfYMax)
					m_dfYMax = pt.Y;

				if (pt.Y < m_dfYMin)
					m_dfYMin = pt.Y;

				m_points[i] = pt;
				i++;
			}
		}

		public GCPointsCollection(int nNumPoints)
		{
			InitializeBounds();
			m_bModified = true;
			m_nPointsUsed = 0;
			// Presizes capacity while Count stays zero; with nNumPoints of zero, the first Add
			// grows the array to 128.
			m_points = new IGCSinglePoint[nNumPoints];
		}

		public GCPointsCollection()
		{
			InitializeBounds();		
			m_bModified = true;
			m_nPointsUsed = 0;
			m_points = new IGCSinglePoint[4];
		}
	}
	#endregion GCPointsCollection


}
