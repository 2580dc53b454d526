namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Queue item
	/// </summary>
	public interface IGCQueueItem
	{
		int ProjectID {get; set;}
		int LayerID {get; set;}
		int EntityID {get; set;}
	}
}
