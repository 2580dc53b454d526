using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCLicenseDefinition
	/// </summary>
	public interface IGCLicenseDefinitionsCollection : IEnumerable
	{
		int Count {get;}
	}
}
