// Stand-in for ESRI MapObjects 2: a collection of points kept as X, Y, Z and measure lists.
using System.Collections.Generic;

namespace ESRI.MapObjects2.Core
{
	public class Points : IMoPoints
	{
		internal List<double> m_x = new List<double>();
		internal List<double> m_y = new List<double>();
		internal List<double> m_z = new List<double>();
		internal List<double> m_m = new List<double>();

		public int Count
		{
			get { return m_x.Count; }
		}

		/// <summary>Appends a copy of the point.</summary>
		public void Add(Point point)
		{
			m_x.Add(point.X);
			m_y.Add(point.Y);
			m_z.Add(point.Z);
			m_m.Add(0);
		}

		/// <summary>A copy of the point at index.</summary>
		public Point Item(int index)
		{
			return new Point { X = m_x[index], Y = m_y[index], Z = m_z[index] };
		}

		public void Reverse()
		{
			m_x.Reverse();
			m_y.Reverse();
			m_z.Reverse();
			m_m.Reverse();
		}

		/// <summary>Replaces the points with copies of the arrays (x.Length points).</summary>
		public void SetPoints(ref double[] x, ref double[] y, ref double[] z, ref double[] m)
		{
			m_x = new List<double>(x);
			m_y = new List<double>(y);
			m_z = new List<double>(z);
			m_m = new List<double>(m);
		}

		/// <summary>Copies the points into the arrays (in place when they have Count elements).</summary>
		public void GetPoints(ref double[] x, ref double[] y, ref double[] z, ref double[] m)
		{
			x = CopyTo(m_x, x);
			y = CopyTo(m_y, y);
			z = CopyTo(m_z, z);
			m = CopyTo(m_m, m);
		}

		private static double[] CopyTo(List<double> values, double[] a)
		{
			if (a == null || a.Length != values.Count)
				a = new double[values.Count];
			values.CopyTo(a);
			return a;
		}
	}
}
