// Stand-in for Infragistics.Win.UltraWinToolbars.MdiWindowListTool: in a menu, one item per MDI child of the docking form; a click activates it.
namespace Infragistics.Win.UltraWinToolbars
{
	public class MdiWindowListTool : ToolBase
	{
		public MdiWindowListTool(string key) : base(key)
		{
		}
	}
}
