using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCLink
	/// </summary>
	public interface IGCLinksCollection : IEnumerable
	{
		int Count {get;}
	}
}
