using System;
using System.Drawing;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Colour of one class, return or source ID, with its drawing priority (0 = not drawn) and the RGB triples of the
	/// colour darkened by intensity, one per intensity level.
	/// </summary>
	[Serializable]
	public class ModulatableColor
	{
		public Color baseColor;
		public int priority;
		public string descr = "";
		internal int levels;

		[NonSerialized]
		private float[][] rgbLevels;

		public ModulatableColor(Color baseColor, int levels, int priority)
		{
			this.levels = levels;
			this.priority = priority;
			Recompute(baseColor);
		}

		/// <summary>
		/// Sets a new base colour and computes its intensity levels.
		/// </summary>
		public void Recompute(Color newBase)
		{
			baseColor = newBase;
			rgbLevels = new float[levels][];
			for (int i = 0; i < levels; i++)
			{
				float f = (levels > 1) ? (float)i / ((levels - 1) * 255) : 1.0f / 255;
				rgbLevels[i] = new float[] { baseColor.R * f, baseColor.G * f, baseColor.B * f };
			}
		}

		/// <summary>
		/// RGB (0..1) of the base colour at intensity level index (0 = black, levels-1 = the base colour).
		/// </summary>
		public float[] RGBFromIntensityIndex(int index)
		{
			if (null == rgbLevels)
			{
				Recompute(baseColor);
			}
			return rgbLevels[index];
		}
	}
}
