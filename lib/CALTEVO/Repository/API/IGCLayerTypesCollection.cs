using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCLayerType
	/// </summary>
	public interface IGCLayerTypesCollection : IEnumerable
	{
		IGCLayerType FindByName(string strLayerClassName, string strLayerSubClassName);
	}
}
