namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Extended information of an entity
	/// </summary>
	public interface IGCExtendedInfo : IGCCustomInfo
	{
	}
}
