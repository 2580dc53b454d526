// Stand-in for Infragistics.Win.UltraWinToolbars.ToolsCollection: the tools of a manager (the root tools), a toolbar or a popup menu.
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolsCollection : KeyedSubObjectsCollectionBase<ToolBase>
	{
		private object m_owner;

		/// <param name="owner">The UltraToolbarsManager, UltraToolbar or PopupMenuTool holding the tools.</param>
		internal ToolsCollection(object owner)
		{
			m_owner = owner;
		}

		public ToolBase Add(ToolBase tool)
		{
			Insert(tool);
			Changed();
			return tool;
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
			{
				Insert(tool);
			}
			Changed();
		}

		/// <summary>Adds a new copy of the manager's root tool with the key.</summary>
		public ToolBase AddTool(string key)
		{
			UltraToolbarsManager manager = Manager;
			ToolBase root = manager == null ? null : manager.Tools.Find(key);
			if (root == null)
			{
				throw new ArgumentException("The toolbars manager has no tool with the key '" + key + "'.", "key");
			}
			return Add(root.CreateInstance());
		}

		internal bool IsRoot
		{
			get { return m_owner is UltraToolbarsManager; }
		}

		internal UltraToolbarsManager Manager
		{
			get
			{
				if (m_owner is UltraToolbarsManager)
				{
					return (UltraToolbarsManager)m_owner;
				}
				if (m_owner is UltraToolbar)
				{
					return ((UltraToolbar)m_owner).m_manager;
				}
				return ((ToolBase)m_owner).Manager;
			}
		}

		private void Insert(ToolBase tool)
		{
			m_items.Add(tool);
			if (IsRoot || tool.m_owner == null || !tool.m_owner.IsRoot)
			{
				tool.m_owner = this;
			}
		}

		private void Changed()
		{
			UltraToolbarsManager manager = Manager;
			if (manager != null)
			{
				manager.Rebuild();
			}
		}
	}
}
