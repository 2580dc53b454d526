using System;
using System.Drawing;
using QuaneRex.Colors;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Colour of a point from its elevation: the hue ramp of the elevation colour legend (ElevationColorControl,
	/// ColorBarTransformer), continuous or in discrete hue steps, optionally one hue interval per Z interval.
	/// </summary>
	public class ElevationColorMap
	{
		private const float VALUE = 0.8f;

		private double lowZ;
		private double highZ;
		private bool bHueIntervals;
		private double hueDegreesPerInterval;
		private bool bUseZIntervals;
		private double zInterval;
		private double hueStep;

		public void Initialize(double lowZ, double highZ, bool bHueIntervals, double hueDegreesPerInterval,
							   bool bUseZIntervals, double zInterval)
		{
			this.lowZ = lowZ;
			this.highZ = highZ;
			this.bHueIntervals = bHueIntervals;
			this.hueDegreesPerInterval = hueDegreesPerInterval;
			this.bUseZIntervals = bUseZIntervals;
			this.zInterval = zInterval;
			hueStep = 359.5 / Math.Max(1, (int)Math.Round(360.0 / hueDegreesPerInterval));
		}

		/// <summary>
		/// Hue in degrees [0, 360) of elevation z, clamped to the low and high Z.
		/// </summary>
		public float HueFromElevation(float z)
		{
			double zc = Math.Min(Math.Max(z, lowZ), highZ);
			double hue;
			if (bUseZIntervals)
			{
				hue = (zc - lowZ) / zInterval * hueDegreesPerInterval;
			}
			else
			{
				hue = (highZ > lowZ) ? 360.0 * (zc - lowZ) / (highZ - lowZ) : 0.0;
			}
			hue -= Math.Floor(hue / 360.0) * 360.0;
			if (bHueIntervals)
			{
				hue = Math.Floor(hue / hueStep) * hueStep;
			}
			return (float)hue;
		}

		public float[] RGBFromElevationAndSat(float z, float saturation)
		{
			return RGBFromHSV(HueFromElevation(z), saturation, VALUE);
		}

		public float[] RGBFromElevation(float z)
		{
			return RGBFromElevationAndSat(z, 1.0f);
		}

		/// <summary>
		/// RGB (0..1) of hue (degrees), saturation and value (0..1).
		/// </summary>
		internal static float[] RGBFromHSV(float hue, float saturation, float value)
		{
			Color c = ColorUtil.HSVtoRGB(hue, saturation, value);
			return new float[] { c.R / 255f, c.G / 255f, c.B / 255f };
		}
	}
}
