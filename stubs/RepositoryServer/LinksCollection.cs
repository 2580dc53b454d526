// Repository server stand-in (stubs/RepositoryServer): IGCLinksCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The links of an entity.
	/// </summary>
	public class LinksCollection : ServerObject, IGCLinksCollection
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
