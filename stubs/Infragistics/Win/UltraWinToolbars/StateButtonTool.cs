// Stand-in for Infragistics.Win.UltraWinToolbars.StateButtonTool: a checkable tool; Checked is shared by key, a change raises ToolClick, tools of one option set act as radio buttons.
namespace Infragistics.Win.UltraWinToolbars
{
	public class StateButtonTool : ToolBase
	{
		/// <summary>The state of a root tool (copies read their root's).</summary>
		internal bool m_checked;

		public StateButtonTool(string key) : this(key, "")
		{
		}

		public StateButtonTool(string key, string optionSetKey) : base(key)
		{
			OptionSetKey = optionSetKey;
		}

		public string OptionSetKey { get; set; }

		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

		/// <summary>Setting it to another value raises ToolClick (also when set in code).</summary>
		public bool Checked
		{
			get
			{
				StateButtonTool root = Root as StateButtonTool;
				return root != null && root != this ? root.Checked : m_checked;
			}
			set
			{
				StateButtonTool root = Root as StateButtonTool;
				if (root != null && root != this)
				{
					root.Checked = value;
					return;
				}
				if (m_checked == value)
				{
					return;
				}
				m_checked = value;
				UltraToolbarsManager manager = Manager;
				if (manager != null)
				{
					manager.OnCheckedChanged(this);
				}
			}
		}

		/// <summary>A click toggles the state, but leaves the checked tool of an option set without AllowAllUp checked and only raises ToolClick.</summary>
		internal void ClickByUser()
		{
			UltraToolbarsManager manager = Manager;
			OptionSet optionSet = manager == null ? null : manager.OptionSets.Find(OptionSetKey);
			if (m_checked && optionSet != null && !optionSet.AllowAllUp)
			{
				manager.RaiseToolClick(this);
				return;
			}
			Checked = !m_checked;
		}
	}
}
