using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCLayer
	/// </summary>
	public interface IGCLayersCollection : IEnumerable, IDisposable
	{
		IGCLayer this[int index] {get;}
		IGCLayer FindByID(int nLayerID);
		IGCLayersCollection FindByType(int nLayerTypeID);
	}
}
