// Stand-in for Infragistics.Win.Appearance: colours, image (an Image or an index into the owner's ImageList) and font of an element.
using System.Drawing;

namespace Infragistics.Win
{
	public class Appearance
	{
		private FontData m_fontData = new FontData();

		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BackColorDisabled { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
		public object Image { get; set; }
		public HAlign ImageHAlign { get; set; }
		public HAlign TextHAlign { get; set; }
		public Alpha ThemedElementAlpha { get; set; }

		public FontData FontData
		{
			get { return m_fontData; }
		}

		/// <summary>The image itself, or the image at the index in <paramref name="images"/>; null if there is none.</summary>
		internal Image GetImage(System.Windows.Forms.ImageList images)
		{
			if (Image is int && images != null && (int)Image >= 0 && (int)Image < images.Images.Count)
			{
				return images.Images[(int)Image];
			}
			return Image as Image;
		}
	}
}
