// Stand-in for Infragistics.Shared.KeyedSubObjectsCollectionBase: a list of keyed objects, found by key.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Shared
{
	public abstract class KeyedSubObjectsCollectionBase<T> : IEnumerable where T : KeyedSubObjectBase
	{
		internal List<T> m_items = new List<T>();

		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>The object with the key; throws KeyNotFoundException if there is none.</summary>
		public T this[string key]
		{
			get
			{
				T item = Find(key);
				if (item == null)
				{
					throw new KeyNotFoundException(key);
				}
				return item;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		internal T Find(string key)
		{
			return m_items.Find(i => i.Key == key);
		}
	}
}
