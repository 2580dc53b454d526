// Repository server stand-in (stubs/RepositoryServer): base of the collections it serves by reference.
using System;
using System.Collections;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The items of a collection; callers walk a copy, so the collection may change while they do.
	/// </summary>
	public class ServerCollection : ServerObject
	{
		public ArrayList m_items = new ArrayList();

		public int Count
		{
			get { return m_items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}
	}
}
