// Stand-in for Infragistics.Win.UltraWinToolbars.InstanceProps: properties of one copy of a tool on a toolbar or menu.
namespace Infragistics.Win.UltraWinToolbars
{
	public class InstanceProps
	{
		private ToolBase m_tool;
		private string m_caption;
		private bool m_isFirstInGroup;

		internal InstanceProps(ToolBase tool)
		{
			m_tool = tool;
		}

		/// <summary>Shown instead of SharedProps.Caption when set.</summary>
		public string Caption
		{
			get { return m_caption; }
			set
			{
				m_caption = value;
				m_tool.Changed();
			}
		}

		/// <summary>A separator goes before this copy.</summary>
		public bool IsFirstInGroup
		{
			get { return m_isFirstInGroup; }
			set
			{
				m_isFirstInGroup = value;
				UltraToolbarsManager manager = m_tool.Manager;
				if (manager != null)
				{
					manager.Rebuild();
				}
			}
		}
	}
}
