/*
 * Holds an Infragistics grid row and cell together in two public fields.
 */
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

namespace CALTEVO.iDEMSControls
{
	public class Clicked {

		public UltraGridRow Row;
		public UltraGridCell Cell;

	}
}
