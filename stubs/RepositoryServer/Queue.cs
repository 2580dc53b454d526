// Repository server stand-in (stubs/RepositoryServer): IGCQueue, a queue of entities.
using System;
using CALTEVO.Repository.API;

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
		/// No client registers for events with the stand-in, so there is nobody to notify.
		/// </summary>
		public void FireChangeNotificationForEntities(GCEntityChangeFlags changeFlags, int nSessionID, int nSessionIDToExclude)
		{
		}
	}
}
