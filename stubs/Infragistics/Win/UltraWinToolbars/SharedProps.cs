// Stand-in for Infragistics.Win.UltraWinToolbars.SharedProps: the properties every copy of a tool shares with its root tool.
namespace Infragistics.Win.UltraWinToolbars
{
	public class SharedProps
	{
		private ToolBase m_tool;
		private string m_caption;
		private string m_toolTipText;
		private bool m_visible = true;
		private bool m_enabled = true;
		private AppearancesSmall m_appearancesSmall = new AppearancesSmall();

		internal SharedProps(ToolBase tool)
		{
			m_tool = tool;
		}

		public string Caption
		{
			get { return m_caption; }
			set
			{
				m_caption = value;
				m_tool.Changed();
			}
		}

		public string ToolTipText
		{
			get { return m_toolTipText; }
			set
			{
				m_toolTipText = value;
				m_tool.Changed();
			}
		}

		public bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				m_tool.Changed();
			}
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				m_tool.Changed();
			}
		}

		public string Category { get; set; }

		public string CustomizerCaption { get; set; }

		public string CustomizerDescription { get; set; }

		public AppearancesSmall AppearancesSmall
		{
			get { return m_appearancesSmall; }
		}
	}
}
