using System;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Minimum bounding box of the LIDAR data in scaled-world coordinates, with its centre and bounding-sphere radius.
	/// </summary>
	public class MBR
	{
		public float xmin, ymin, zmin;
		public float xmax, ymax, zmax;
		public FPoint3d center;
		public float radius;

		public MBR()
		{
			Clear();
		}

		public void Clear()
		{
			xmin = ymin = zmin = float.MaxValue;
			xmax = ymax = zmax = float.MinValue;
			center = new FPoint3d(0);
			radius = 0;
		}

		/// <summary>
		/// Grows the box to hold the point.
		/// </summary>
		public void Update(FPoint3d p)
		{
			xmin = Math.Min(xmin, p.x);
			ymin = Math.Min(ymin, p.y);
			zmin = Math.Min(zmin, p.z);
			xmax = Math.Max(xmax, p.x);
			ymax = Math.Max(ymax, p.y);
			zmax = Math.Max(zmax, p.z);
		}

		public void ComputeCenterAndRadius()
		{
			center.x = (xmin + xmax) / 2;
			center.y = (ymin + ymax) / 2;
			center.z = (zmin + zmax) / 2;
			double dx = xmax - xmin;
			double dy = ymax - ymin;
			double dz = zmax - zmin;
			radius = (float)(Math.Sqrt(dx * dx + dy * dy + dz * dz) / 2);
		}
	}
}
