// Stand-in for Infragistics.Win.UltraWinToolbars.ListToolItemsCollection: the keyed entries of a ListTool, in order.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ListToolItemsCollection : KeyedSubObjectsCollectionBase<ListToolItem>
	{
		public ListToolItem this[int index]
		{
			get { return m_items[index]; }
		}

		public bool Exists(string key)
		{
			return Find(key) != null;
		}

		public ListToolItem Insert(int index, string key, string text)
		{
			ListToolItem item = new ListToolItem(key, text);
			m_items.Insert(index, item);
			return item;
		}

		public void Remove(ListToolItem item)
		{
			m_items.Remove(item);
		}
	}
}
