namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Parent entities of a backtrace link
	/// </summary>
	public interface IGCLinkParentEntities
	{
	}
}
