// Stand-in for the Infragistics.Win.UltraWinToolbars enumerations the code sets.
namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }

	public enum GrabHandleStyle { Default, None, Standard, Edge }

	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003 }

	public enum StateButtonMenuDisplayStyle { DisplayCheckmark, DisplayToolImage }

	public enum DropDownArrowStyle { Default, None, Standard, Segmented }
}
