using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection of repository parameters
	/// </summary>
	public interface IGCParametersCollection : IEnumerable
	{
	}
}
