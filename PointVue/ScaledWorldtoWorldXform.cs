using CALTEVO.LASLib;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Transform between world coordinates (double, as in the LAS file) and the float "scaled world" frame the points
	/// are kept and drawn in: X and Y are moved to the centre of the file's extent so that floats keep their precision;
	/// Z stays in world units, so elevations, histograms and the elevation legend show true heights.
	/// </summary>
	public class ScaledWorldtoWorldXform
	{
		private double xOrigin, yOrigin, zOrigin;

		/// <summary>
		/// Scale and offset that take the raw integers of a LAS point straight to the scaled-world frame.
		/// </summary>
		public double xCompositeOffset, yCompositeOffset, zCompositeOffset;
		public double xCompositeScale = 1.0, yCompositeScale = 1.0, zCompositeScale = 1.0;

		/// <param name="options">no option is defined; callers pass 0</param>
		public ScaledWorldtoWorldXform(uint options)
		{
		}

		public void ComputeXformFromLASHeader(LASHdr hdr)
		{
			xOrigin = (hdr.dMinX + hdr.dMaxX) / 2;
			yOrigin = (hdr.dMinY + hdr.dMaxY) / 2;
			zOrigin = 0;
			xCompositeScale = hdr.dXScale;
			yCompositeScale = hdr.dYScale;
			zCompositeScale = hdr.dZScale;
			xCompositeOffset = hdr.dXOffset - xOrigin;
			yCompositeOffset = hdr.dYOffset - yOrigin;
			zCompositeOffset = hdr.dZOffset - zOrigin;
		}

		public FPoint3d TransformWorldToScaledWorld(double x, double y, double z)
		{
			FPoint3d p;
			p.x = (float)(x - xOrigin);
			p.y = (float)(y - yOrigin);
			p.z = (float)(z - zOrigin);
			return p;
		}

		public float[] TransformScaledWorldToWorld(float x, float y, float z)
		{
			return new float[] { (float)(x + xOrigin), (float)(y + yOrigin), (float)(z + zOrigin) };
		}
	}
}
