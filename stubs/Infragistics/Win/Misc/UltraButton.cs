// Stand-in for Infragistics.Win.Misc.UltraButton: a WinForms Button whose Appearance gives its image (by index into ImageList) and image alignment.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraButton : Button
	{
		private Infragistics.Win.Appearance m_appearance;

		public Infragistics.Win.Appearance Appearance
		{
			get { return m_appearance; }
			set
			{
				m_appearance = value;
				ApplyAppearance();
			}
		}

		public new ImageList ImageList
		{
			get { return base.ImageList; }
			set
			{
				base.ImageList = value;
				ApplyAppearance();
			}
		}

		public Color ImageTransparentColor { get; set; }

		public DefaultableBoolean UseHotTracking { get; set; }

		private void ApplyAppearance()
		{
			if (m_appearance == null)
			{
				return;
			}
			Image = m_appearance.GetImage(ImageList);
			if (m_appearance.ImageHAlign == HAlign.Left)
			{
				ImageAlign = ContentAlignment.MiddleLeft;
				TextAlign = ContentAlignment.MiddleRight;
			}
			else if (m_appearance.ImageHAlign == HAlign.Right)
			{
				ImageAlign = ContentAlignment.MiddleRight;
				TextAlign = ContentAlignment.MiddleLeft;
			}
			if (!m_appearance.BackColor.IsEmpty)
			{
				BackColor = m_appearance.BackColor;
			}
		}
	}
}
