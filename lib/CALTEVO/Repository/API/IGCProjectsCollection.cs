using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCProject
	/// </summary>
	public interface IGCProjectsCollection : IEnumerable
	{
	}
}
