using System;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// A point in scaled-world coordinates (a value: copying it copies the coordinates).
	/// </summary>
	[Serializable]
	public struct FPoint3d
	{
		public float x;
		public float y;
		public float z;

		public FPoint3d(float init)
		{
			x = y = z = init;
		}
	}
}
