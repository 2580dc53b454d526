using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCQueueItem
	/// </summary>
	public interface IGCQueueItemsCollection : IEnumerable
	{
		int Count {get;}
		IGCQueueItem this[int index] {get;}
		int CurrentIndex {get;}
		void Add(IGCQueueItem iGCQueueItem);
		void Add(IGCQueueItem iGCQueueItem, int nSessionID, IGCCredentials iGCCredentials);
		void AddNoModify(IGCQueueItem iGCQueueItem);
		void Clear(int nSessionID, IGCCredentials iGCCredentials);
	}
}
