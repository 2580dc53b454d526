using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCLinkDefinition
	/// </summary>
	public interface IGCLinkDefinitionsCollection : IEnumerable
	{
	}
}
