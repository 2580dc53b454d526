// Stand-in for Infragistics.Win.UltraWinToolbars.UltraToolbar: a keyed toolbar (a menu bar if it holds only popup menus), ordered by DockedRow and DockedColumn.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class UltraToolbar : KeyedSubObjectBase
	{
		private ToolsCollection m_tools;
		private ToolbarSettings m_settings = new ToolbarSettings();

		/// <summary>The manager whose Toolbars hold this toolbar.</summary>
		internal UltraToolbarsManager m_manager;

		public UltraToolbar(string key) : base(key)
		{
			m_tools = new ToolsCollection(this);
			ShowInToolbarList = true;
		}

		public ToolsCollection Tools
		{
			get { return m_tools; }
		}

		public ToolbarSettings Settings
		{
			get { return m_settings; }
		}

		public int DockedColumn { get; set; }

		public int DockedRow { get; set; }

		public bool ShowInToolbarList { get; set; }

		public string Text { get; set; }
	}
}
