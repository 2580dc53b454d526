// Stand-in for Infragistics.Win.UltraWinEditors.UltraCheckEditor: a WinForms CheckBox.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraCheckEditor : CheckBox
	{
	}
}
