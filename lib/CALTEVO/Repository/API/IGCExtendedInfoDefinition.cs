namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Extended information definition
	/// </summary>
	public interface IGCExtendedInfoDefinition
	{
	}
}
