// Stand-in for Infragistics.Win.FontData: font overrides of an Appearance, turned into a WinForms Font.
using System.Drawing;

namespace Infragistics.Win
{
	public class FontData
	{
		public string Name { get; set; }
		public float SizeInPoints { get; set; }
		public string BoldAsString { get; set; }
		public string ItalicAsString { get; set; }
		public string UnderlineAsString { get; set; }
		public string StrikeoutAsString { get; set; }

		internal Font ToFont(Font baseFont)
		{
			FontStyle style = baseFont.Style;
			style = Apply(style, FontStyle.Bold, BoldAsString);
			style = Apply(style, FontStyle.Italic, ItalicAsString);
			style = Apply(style, FontStyle.Underline, UnderlineAsString);
			style = Apply(style, FontStyle.Strikeout, StrikeoutAsString);
			string name = string.IsNullOrEmpty(Name) ? baseFont.Name : Name;
			float size = SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints;
			return new Font(name, size, style);
		}

		private static FontStyle Apply(FontStyle style, FontStyle flag, string value)
		{
			if (value == "True")
			{
				return style | flag;
			}
			return value == "False" ? style & ~flag : style;
		}
	}
}
