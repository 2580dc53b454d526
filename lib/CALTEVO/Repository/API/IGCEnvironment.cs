namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Environment
	/// </summary>
	public interface IGCEnvironment
	{
		IGCEnvironmentClass ParentClass {get;}
	}
}
