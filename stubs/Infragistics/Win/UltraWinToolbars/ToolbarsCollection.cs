// Stand-in for Infragistics.Win.UltraWinToolbars.ToolbarsCollection: the toolbars of a manager, by key.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarsCollection : KeyedSubObjectsCollectionBase<UltraToolbar>
	{
		private UltraToolbarsManager m_manager;

		internal ToolbarsCollection(UltraToolbarsManager manager)
		{
			m_manager = manager;
		}

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
			{
				toolbar.m_manager = m_manager;
				m_items.Add(toolbar);
			}
			m_manager.Rebuild();
		}
	}
}
