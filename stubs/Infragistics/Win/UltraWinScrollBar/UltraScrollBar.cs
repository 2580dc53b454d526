// Stand-in for Infragistics.Win.UltraWinScrollBar.UltraScrollBar: a horizontal WinForms scroll bar (the largest reachable Value is Maximum - LargeChange + 1).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
	public class UltraScrollBar : HScrollBar
	{
		private ScrollBarInfo m_scrollBarInfo;

		public UltraScrollBar()
		{
			m_scrollBarInfo = new ScrollBarInfo(this);
		}

		public ScrollBarInfo ScrollBarInfo
		{
			get { return m_scrollBarInfo; }
		}

		public Size NonAutoSize
		{
			get { return Size; }
			set { Size = value; }
		}

		public DefaultableBoolean UseOsThemes { get; set; }
	}
}
