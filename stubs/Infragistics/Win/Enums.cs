// Stand-in for the Infragistics.Win enumerations the code sets (appearance and editor options).
namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum DropDownStyle { Default, DropDown, DropDownList }

	public enum GradientStyle { Default, None, Vertical, Horizontal }

	public enum HAlign { Default, Left, Center, Right }

	public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }

	public enum ScaleImage { Default, Never, OnlyWhenNeeded, Always }

	public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised }
}
