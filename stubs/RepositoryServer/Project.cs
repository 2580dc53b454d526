// Repository server stand-in (stubs/RepositoryServer): IGCProject, a project with its layers.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A project: its layers and their entities, and its datum transformations.
	/// </summary>
	public class Project : ServerObject, IGCProject
	{
		private int m_nID;
		private LayersCollection m_layers = new LayersCollection();
		private GeoTransformsCollection m_geoTransforms = new GeoTransformsCollection();

		public Project(XmlElement e)
		{
			m_nID = RepositoryData.Int(e, "ID", 0);
			foreach (XmlElement eLayer in e.SelectNodes("Layer"))
			{
				m_layers.m_items.Add(new Layer(eLayer, m_nID));
			}
			foreach (XmlElement eTransform in e.SelectNodes("GeoTransform"))
			{
				m_geoTransforms.m_items.Add(new GeoTransform(eTransform));
			}
		}

		public int ID
		{
			get { return m_nID; }
		}

		public IGCLayersCollection Layers
		{
			get { return m_layers; }
		}

		/// <summary>
		/// The entity, or null when the layer or the entity is not in the project.
		/// </summary>
		public IGCEntity FindEntityByID(int nLayerID, int nEntityID)
		{
			IGCLayer layer = m_layers.FindByID(nLayerID);
			return (layer == null) ? null : layer.Entities.FindByID(nEntityID);
		}

		public IGCGeoTransformsCollection GeoTransforms
		{
			get { return m_geoTransforms; }
		}
	}
}
