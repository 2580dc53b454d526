// Stand-in for Infragistics.Win.UltraWinToolbars.ToolBase: a tool; the one in the manager's Tools is the root, copies with its key on toolbars and menus share its SharedProps.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract class ToolBase : KeyedSubObjectBase
	{
		private SharedProps m_sharedProps;
		private InstanceProps m_instanceProps;

		/// <summary>The collection this tool was put in (for a root tool: the manager's Tools).</summary>
		internal ToolsCollection m_owner;

		protected ToolBase(string key) : base(key)
		{
			m_sharedProps = new SharedProps(this);
			m_instanceProps = new InstanceProps(this);
		}

		/// <summary>Raised (with the manager as sender) when the tool is clicked, before the manager's ToolClick.</summary>
		public event ToolClickEventHandler ToolClick;

		/// <summary>The root tool's shared properties (this tool's own until it is joined to a manager that holds its root).</summary>
		public SharedProps SharedProps
		{
			get { return Root.m_sharedProps; }
		}

		public InstanceProps InstanceProps
		{
			get { return m_instanceProps; }
		}

		internal UltraToolbarsManager Manager
		{
			get { return m_owner == null ? null : m_owner.Manager; }
		}

		/// <summary>The tool with this key in the manager's Tools; this tool itself if there is none yet.</summary>
		internal ToolBase Root
		{
			get
			{
				UltraToolbarsManager manager = Manager;
				ToolBase root = manager == null ? null : manager.Tools.Find(Key);
				return root ?? this;
			}
		}

		/// <summary>A new copy of this tool, to be put on a toolbar or menu.</summary>
		internal ToolBase CreateInstance()
		{
			ToolBase copy = (ToolBase)MemberwiseClone();
			copy.m_owner = null;
			copy.ToolClick = null;
			copy.m_instanceProps = new InstanceProps(copy);
			return copy;
		}

		internal void RaiseToolClick(UltraToolbarsManager manager, ToolClickEventArgs e)
		{
			if (ToolClick != null)
			{
				ToolClick(manager, e);
			}
		}

		/// <summary>Shows a changed property on every toolbar and menu.</summary>
		internal void Changed()
		{
			UltraToolbarsManager manager = Manager;
			if (manager != null)
			{
				manager.Sync();
			}
		}
	}
}
