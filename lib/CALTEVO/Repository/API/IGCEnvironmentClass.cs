namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Environment Class
	/// </summary>
	public interface IGCEnvironmentClass
	{
		int ID {get;}
	}
}
