// Repository server stand-in (stubs/RepositoryServer): IGCQueue, a queue of entities.
using System;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A queue of entities of a project, owned by a session.
	/// </summary>
	public class Queue : ServerObject, IGCQueue
	{
		private int m_nID;
		public GCQueueType m_type;
		public int m_nSessionID;
		private int m_nProjectID;
		private string m_strName = "";
		private bool m_bSubscriberModify;
		private QueueItemsCollection m_items = new QueueItemsCollection();

		public Queue(int nID, GCQueueType type, int nSessionID, bool bSubscriberModify)
		{
			m_nID = nID;
			m_type = type;
			m_nSessionID = nSessionID;
			m_bSubscriberModify = bSubscriberModify;
		}

		public int ID
		{
			get { return m_nID; }
		}

		public int ProjectID
		{
			get { return m_nProjectID; }
			set { m_nProjectID = value; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public bool SubscriberModify
		{
			get { return m_bSubscriberModify; }
			set { m_bSubscriberModify = value; }
		}

		public IGCQueueItemsCollection Items
		{
			get { return m_items; }
		}

		public void CopyFrom(IGCQueue iGCSourceQueue)
		{
			foreach (IGCQueueItem item in iGCSourceQueue.Items)
			{
				m_items.Add(item);
			}
		}

		public bool Contains(int nEntityID)
		{
			return m_items.Contains(nEntityID);
		}

		/// <summary>
		/// Tells the sessions registered for events that the queue's entities (of the layer of its last item) changed.
		/// </summary>
		public void FireChangeNotificationForEntities(GCEntityChangeFlags changeFlags, int nSessionID, int nSessionIDToExclude)
		{
			int[] nEntityIDs = new int[m_items.Count];
			int nLayerID = 0;
			for (int i = 0; i < nEntityIDs.Length; i++)
			{
				GCQueueItem item = (GCQueueItem)m_items[i];
				nEntityIDs[i] = item.EntityID;
				nLayerID = item.LayerID;
			}
			RepositoryData.Current.FireEvent(new RepositoryEventArgs(GCEvent.EntitiesChanged, m_nProjectID, nLayerID, 0, nEntityIDs, 0, 0, m_nID, (int)changeFlags), nSessionID, nSessionIDToExclude);
		}
	}
}
