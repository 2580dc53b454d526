using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection of extended information layout entries
	/// </summary>
	public interface IGCExtendedInfoLayoutCollection : IEnumerable
	{
	}
}
