using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection of layer classes
	/// </summary>
	public interface IGCLayerClassesCollection : IEnumerable
	{
	}
}
