using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCExtendedInfoDefinition
	/// </summary>
	public interface IGCExtendedInfoDefinitionsCollection : IEnumerable
	{
	}
}
