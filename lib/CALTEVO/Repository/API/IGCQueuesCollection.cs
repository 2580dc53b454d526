using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCQueue
	/// </summary>
	public interface IGCQueuesCollection : IEnumerable, IDisposable
	{
		int Count {get;}
		IGCQueue this[int index] {get;}
	}
}
