namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API License Definition
	/// </summary>
	public interface IGCLicenseDefinition
	{
		string Name {get;}
	}
}
