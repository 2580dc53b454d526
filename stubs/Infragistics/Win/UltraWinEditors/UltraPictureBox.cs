// Stand-in for Infragistics.Win.UltraWinEditors.UltraPictureBox: a PictureBox that takes the size of its image when AutoSize is on.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraPictureBox : PictureBox
	{
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set
			{
				base.AutoSize = value;
				SizeMode = value ? PictureBoxSizeMode.AutoSize : PictureBoxSizeMode.Normal;
			}
		}

		public Color BorderShadowColor { get; set; }

		public ScaleImage ScaleImage { get; set; }
	}
}
