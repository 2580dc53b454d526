// Repository server stand-in (stubs/RepositoryServer): IGCQueuesCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Queues found for a session, project and queue type.
	/// </summary>
	public class QueuesCollection : ServerObject, IGCQueuesCollection
	{
		public ArrayList m_items = new ArrayList();

		public int Count
		{
			get { return m_items.Count; }
		}

		public IGCQueue this[int index]
		{
			get { return (IGCQueue)m_items[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}

		public void Dispose()
		{
		}
	}
}
