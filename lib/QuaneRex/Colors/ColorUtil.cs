using System;
using System.Drawing;

namespace QuaneRex.Colors
{
	/// <summary>
	/// Colour conversions: HSV (hue in degrees, saturation and value 0..1) to and from RGB, and Color.ToString() text back to a Color.
	/// </summary>
	public static class ColorUtil
	{
		public static Color HSVtoRGB(float h, float s, float v)
		{
			h = ((h % 360f) + 360f) % 360f / 60f;
			int i = (int)Math.Floor(h);
			float f = h - i;
			float p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			switch (i)
			{
				case 0:
					return FromRGB(v, t, p);
				case 1:
					return FromRGB(q, v, p);
				case 2:
					return FromRGB(p, v, t);
				case 3:
					return FromRGB(p, q, v);
				case 4:
					return FromRGB(t, p, v);
				default:
					return FromRGB(v, p, q);
			}
		}

		// r, g, b (0..1) rounded to 0..255
		private static Color FromRGB(float r, float g, float b)
		{
			return Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
		}

		public static void RGBtoHSV(float r, float g, float b, out float h, out float s, out float v)
		{
			float max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
			v = max;
			s = max > 0 ? d / max : 0;
			if (d == 0)
				h = 0;
			else if (max == r)
				h = 60 * (((g - b) / d + 6) % 6);
			else if (max == g)
				h = 60 * ((b - r) / d + 2);
			else
				h = 60 * ((r - g) / d + 4);
		}

		/// <summary>
		/// The inverse of Color.ToString(): "Color [Red]" or "Color [A=255, R=1, G=2, B=3]".
		/// </summary>
		public static Color ColorFromString(string s)
		{
			string body = s.Substring(s.IndexOf('[') + 1).TrimEnd(']');
			if (body.IndexOf('=') < 0)
				return body == "Empty" ? Color.Empty : Color.FromName(body);
			int[] argb = { 255, 0, 0, 0 };
			foreach (string part in body.Split(','))
			{
				string[] kv = part.Split('=');
				argb["ARGB".IndexOf(kv[0].Trim())] = int.Parse(kv[1]);
			}
			return Color.FromArgb(argb[0], argb[1], argb[2], argb[3]);
		}
	}
}
