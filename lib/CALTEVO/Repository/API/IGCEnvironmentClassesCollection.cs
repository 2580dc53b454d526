using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCEnvironmentClass
	/// </summary>
	public interface IGCEnvironmentClassesCollection : IEnumerable
	{
	}
}
