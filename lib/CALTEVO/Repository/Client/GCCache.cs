namespace CALTEVO.Repository.Client
{
	/// <summary>
	/// Explicit numbers keep each action's value fixed even if members are reordered.
	/// </summary>
	public enum GCCacheAction
	{
		// Create a new local editable entity
		Create = 0,
		// Delete the local cache entity without committing it
		Abandon = 1,
		// sync an editted local entity to a remote entity
		Synchronize = 2,
		// sync and editted local entity with the remote entity and remove it from cache
		SynchronizeAndRemove = 3,
	}
}
