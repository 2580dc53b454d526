namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Link Definition
	/// </summary>
	public interface IGCLinkDefinition
	{
		GCLinkActions Actions {get;}
	}
}
