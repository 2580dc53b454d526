using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCMachine
	/// </summary>
	public interface IGCMachinesCollection : IEnumerable
	{
	}
}
