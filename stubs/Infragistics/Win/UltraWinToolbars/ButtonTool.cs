// Stand-in for Infragistics.Win.UltraWinToolbars.ButtonTool: a button or menu item raising ToolClick.
namespace Infragistics.Win.UltraWinToolbars
{
	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}
}
