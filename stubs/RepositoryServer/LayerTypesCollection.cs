// Repository server stand-in (stubs/RepositoryServer): IGCLayerTypesCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The layer types of the repository.
	/// </summary>
	public class LayerTypesCollection : ServerCollection, IGCLayerTypesCollection
	{
		public IGCLayerType FindByName(string strLayerClassName, string strLayerSubClassName)
		{
			foreach (LayerType type in m_items)
			{
				if (type.IsNamed(strLayerClassName, strLayerSubClassName))
				{
					return type;
				}
			}
			return null;
		}
	}
}
