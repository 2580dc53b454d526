namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Executor of a session
	/// </summary>
	public interface IGCExecutor
	{
		bool ClientNeedsParent {get;}
	}
}
