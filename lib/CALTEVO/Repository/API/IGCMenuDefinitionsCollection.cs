using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCMenu
	/// </summary>
	public interface IGCMenuDefinitionsCollection : IEnumerable
	{
	}
}
