// Repository server stand-in (stubs/RepositoryServer): IGCQueuesCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Queues found for a session, project and queue type.
	/// </summary>
	public class QueuesCollection : ServerCollection, IGCQueuesCollection
	{
		public IGCQueue this[int index]
		{
			get { return (IGCQueue)m_items[index]; }
		}

		public void Dispose()
		{
		}
	}
}
