// Repository server stand-in (stubs/RepositoryServer): IGCQueueItemsCollection, the items of a queue (GCQueueItem, by value).
using System;
using System.Collections;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The entities of a queue, each once; the first is the current one (the stand-in keeps no cursor).
	/// </summary>
	public class QueueItemsCollection : ServerCollection, IGCQueueItemsCollection
	{
		public IGCQueueItem this[int index]
		{
			get { return (IGCQueueItem)m_items[index]; }
		}

		public int CurrentIndex
		{
			get { return 0; }
		}

		public void Add(IGCQueueItem iGCQueueItem)
		{
			lock (m_items.SyncRoot)
			{
				if (!m_items.Contains(iGCQueueItem))
				{
					m_items.Add(iGCQueueItem);
				}
			}
		}

		public void Add(IGCQueueItem iGCQueueItem, int nSessionID, IGCCredentials iGCCredentials)
		{
			Add(iGCQueueItem);
		}

		public void AddNoModify(IGCQueueItem iGCQueueItem)
		{
			Add(iGCQueueItem);
		}

		public void Clear(int nSessionID, IGCCredentials iGCCredentials)
		{
			lock (m_items.SyncRoot)
			{
				m_items.Clear();
			}
		}

		public bool Contains(int nEntityID)
		{
			foreach (GCQueueItem item in new ArrayList(m_items))
			{
				if (item.EntityID == nEntityID)
				{
					return true;
				}
			}
			return false;
		}
	}
}
