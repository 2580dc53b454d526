// Stand-in for Infragistics.Win.UltraWinToolbars.PopupMenuTool: a menu (on a menu bar or toolbar) of the tools in its root's Tools.
namespace Infragistics.Win.UltraWinToolbars
{
	public class PopupMenuTool : ToolBase
	{
		private ToolsCollection m_tools;

		public PopupMenuTool(string key) : base(key)
		{
			m_tools = new ToolsCollection(this);
		}

		public ToolsCollection Tools
		{
			get
			{
				PopupMenuTool root = Root as PopupMenuTool;
				return (root ?? this).m_tools;
			}
		}

		public DropDownArrowStyle DropDownArrowStyle { get; set; }
	}
}
