using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCEnvironment
	/// </summary>
	public interface IGCEnvironmentsCollection : IEnumerable
	{
	}
}
