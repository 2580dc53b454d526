// Stand-in for Infragistics.Win.Misc.UltraLabel: a WinForms Label.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label
	{
	}
}
