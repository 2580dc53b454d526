namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Event registrar of a session
	/// </summary>
	public interface IGCEventRegistrar
	{
		/// <summary>
		/// Raised with each repository event sent to the session (e.g. GCClientEventHandler.RepositoryClientEventHandler)
		/// </summary>
		event RepositoryEventHandlerDelegate RepositoryEvent;
	}
}
