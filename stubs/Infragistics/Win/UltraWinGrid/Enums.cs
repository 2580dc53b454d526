// Stand-in for the Infragistics.Win.UltraWinGrid enumerations the code sets.
namespace Infragistics.Win.UltraWinGrid
{
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

	public enum ButtonDisplayStyle { OnMouseEnter, Always, OnCellActivate, OnRowActivate }

	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }

	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

	public enum ScrollStyle { Deferred, Immediate }

	public enum UpdateMode { OnRowChange, OnCellChange, OnUpdate, OnRowChangeOrLostFocus, OnCellChangeOrLostFocus }

	public enum AllowAddNew { Default, No, Yes }

	public enum AllowColMoving { Default, NotAllowed, WithinBand }

	public enum CellClickAction { Default, Edit, RowSelect, CellSelect }

	public enum SelectType { Default, None, Single, Extended }

	public enum RowConnectorStyle { Default, None, Solid, Dotted, Dashed }

	public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }
}
