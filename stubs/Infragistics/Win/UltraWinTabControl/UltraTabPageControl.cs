// Stand-in for Infragistics.Win.UltraWinTabControl.UltraTabPageControl: the panel holding one tab's controls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabPageControl : Panel
	{
	}
}
