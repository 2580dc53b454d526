using System;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Colour of a point from its intensity (or of its RGB values) stretched between a low and a high value.
	/// </summary>
	public class IntensityColorMap
	{
		private double low;
		private double high;

		public void Initialize(double low, double high)
		{
			this.low = low;
			this.high = high;
		}

		// Position of value between low (0) and high (1).
		private float Fraction(float value)
		{
			if (high <= low)
			{
				return 1.0f;
			}
			return (float)Math.Min(Math.Max((value - low) / (high - low), 0.0), 1.0);
		}

		/// <summary>
		/// Intensity level 0..255 of intensity.
		/// </summary>
		public int IndexFromIntensity(float intensity)
		{
			return (int)(Fraction(intensity) * 255);
		}

		/// <summary>
		/// Grey of intensity.
		/// </summary>
		public float[] RGBFromIntensity(float intensity)
		{
			float f = Fraction(intensity);
			return new float[] { f, f, f };
		}

		/// <summary>
		/// The colour of the elevation legend (hue, saturation) darkened by intensity.
		/// </summary>
		public float[] RGBFromHueSatAndIntensity(float hue, float saturation, float intensity)
		{
			return ElevationColorMap.RGBFromHSV(hue, saturation, 0.8f * Fraction(intensity));
		}

		/// <summary>
		/// R, G, B stretched to 0..1.
		/// </summary>
		public float[] ScaledRGBFromRGB(float[] rgb)
		{
			return new float[] { Fraction(rgb[0]), Fraction(rgb[1]), Fraction(rgb[2]) };
		}
	}
}
