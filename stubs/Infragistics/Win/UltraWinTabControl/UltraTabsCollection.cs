// Stand-in for Infragistics.Win.UltraWinTabControl.UltraTabsCollection: the tabs of an UltraTabControl, by key.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabsCollection : KeyedSubObjectsCollectionBase<UltraTab>
	{
		private UltraTabControl m_owner;

		internal UltraTabsCollection(UltraTabControl owner)
		{
			m_owner = owner;
		}

		public void AddRange(UltraTab[] tabs)
		{
			m_items.AddRange(tabs);
			m_owner.Build();
		}
	}
}
