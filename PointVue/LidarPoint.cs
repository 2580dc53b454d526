using System;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// One LIDAR point as kept in memory: scaled-world position and the attributes used to colour it.
	/// </summary>
	public class LidarPoint
	{
		public float[] v = new float[3];
		public ushort intensity;
		public byte bReturn;
		public byte bClass;
		public ushort sourceID;

		/// <summary>
		/// R, G, B of the point when the file carries them (else null).
		/// </summary>
		public float[] rgb;

		public LidarPoint(float x, float y, float z, ushort intensity, byte returnNumber, byte classification, ushort userBitField)
		{
			v[0] = x;
			v[1] = y;
			v[2] = z;
			this.intensity = intensity;
			bReturn = returnNumber;
			bClass = classification;
			sourceID = userBitField;
		}

		/// <summary>
		/// A point whose GPS time holds its colour in the AGAA format: 0xCAFF in the top 16 bits, then R, G and B
		/// in 16 bits each.
		/// </summary>
		public LidarPoint(float x, float y, float z, ushort intensity, byte returnNumber, byte classification, ushort userBitField,
						  double gpsTime) : this(x, y, z, intensity, returnNumber, classification, userBitField)
		{
			ulong bits = (ulong)BitConverter.DoubleToInt64Bits(gpsTime);
			rgb = new float[] { (bits >> 32) & 0xFFFF, (bits >> 16) & 0xFFFF, bits & 0xFFFF };
		}
	}
}
