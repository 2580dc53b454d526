// Stand-in for Infragistics.Win.ValueListItemsCollection: the items of a combo editor or option set, mirrored into the WinForms list that shows them.
using System;
using System.Collections;

namespace Infragistics.Win
{
	public class ValueListItemsCollection : IEnumerable
	{
		private ArrayList m_items = new ArrayList();
		private IList m_mirror;
		private EventHandler m_changed;

		internal ValueListItemsCollection(IList mirror, EventHandler changed)
		{
			m_mirror = mirror;
			m_changed = changed;
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public ValueListItem this[int index]
		{
			get { return (ValueListItem)m_items[index]; }
		}

		public ValueListItem Add(ValueListItem item)
		{
			m_items.Add(item);
			if (m_mirror != null)
			{
				m_mirror.Add(item);
			}
			Changed();
			return item;
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			return Add(new ValueListItem(dataValue, displayText));
		}

		public void AddRange(ValueListItem[] items)
		{
			foreach (ValueListItem item in items)
			{
				Add(item);
			}
		}

		public void Clear()
		{
			m_items.Clear();
			if (m_mirror != null)
			{
				m_mirror.Clear();
			}
			Changed();
		}

		public int IndexOf(ValueListItem item)
		{
			return m_items.IndexOf(item);
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		private void Changed()
		{
			if (m_changed != null)
			{
				m_changed(this, EventArgs.Empty);
			}
		}
	}
}
