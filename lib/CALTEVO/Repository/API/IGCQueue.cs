namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Queue of entities
	/// </summary>
	public interface IGCQueue
	{
		int ID {get;}
		int ProjectID {get; set;}
		string Name {get; set;}
		bool SubscriberModify {get; set;}
		IGCQueueItemsCollection Items {get;}
		void CopyFrom(IGCQueue iGCSourceQueue);
		bool Contains(int nEntityID);
		void FireChangeNotificationForEntities(GCEntityChangeFlags changeFlags, int nSessionID, int nSessionIDToExclude);
	}
}
