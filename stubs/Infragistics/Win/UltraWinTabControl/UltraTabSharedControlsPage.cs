// Stand-in for Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage: the designer's holder of shared controls; the tab control shows them on the selected tab instead.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabSharedControlsPage : Panel
	{
	}
}
