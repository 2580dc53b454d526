using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection of license usage information
	/// </summary>
	public interface IGCLicenseInfosCollection : IEnumerable
	{
	}
}
