// Stand-in for ESRI MapObjects 2: the parts (rings) of a polygon.
using System.Collections.Generic;

namespace ESRI.MapObjects2.Core
{
	public class Parts : IMoParts
	{
		internal List<Points> m_parts = new List<Points>();

		/// <summary>Appends a copy of the ring, so the caller may refill its Points.</summary>
		public void Add(Points part)
		{
			Points copy = new Points();
			double[] x = part.m_x.ToArray(), y = part.m_y.ToArray(), z = part.m_z.ToArray(), m = part.m_m.ToArray();
			copy.SetPoints(ref x, ref y, ref z, ref m);
			m_parts.Add(copy);
		}

		public void Remove(int index)
		{
			m_parts.RemoveAt(index);
		}

		/// <summary>The ring at index itself (changes to it change the polygon).</summary>
		public Points Item(int index)
		{
			return m_parts[index];
		}
	}
}
