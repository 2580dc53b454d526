// Repository server stand-in (stubs/RepositoryServer): IGCLayersCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The layers of a project, or those of one layer type.
	/// </summary>
	public class LayersCollection : ServerCollection, IGCLayersCollection
	{
		public IGCLayer this[int index]
		{
			get { return (IGCLayer)m_items[index]; }
		}

		public IGCLayer FindByID(int nLayerID)
		{
			foreach (Layer layer in m_items)
			{
				if (layer.ID == nLayerID)
				{
					return layer;
				}
			}
			return null;
		}

		public IGCLayersCollection FindByType(int nLayerTypeID)
		{
			LayersCollection layers = new LayersCollection();
			foreach (Layer layer in m_items)
			{
				if (layer.LayerTypeID == nLayerTypeID)
				{
					layers.m_items.Add(layer);
				}
			}
			return layers;
		}

		public void Dispose()
		{
		}
	}
}
