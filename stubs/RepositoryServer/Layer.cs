// Repository server stand-in (stubs/RepositoryServer): IGCLayer, a layer of a project.
using System;
using System.Xml;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A layer: its type, graphic type, coordinate system, the entity types it holds and its entities.
	/// </summary>
	public class Layer : ServerObject, IGCLayer
	{
		private RepositoryData m_data = RepositoryData.Current;
		private XmlElement m_xml;
		private int m_nProjectID;
		private EntitiesCollection m_entities = new EntitiesCollection();

		public Layer(XmlElement e, int nProjectID)
		{
			m_xml = e;
			m_nProjectID = nProjectID;
			foreach (XmlElement eEntity in e.SelectNodes("Entity"))
			{
				EntityType type = (EntityType)m_data.m_entityTypes.FindByID(RepositoryData.Int(eEntity, "Type", 0));
				m_entities.m_items.Add(new Entity(RepositoryData.Int(eEntity, "ID", 0), type, this, eEntity));
			}
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public int ProjectID
		{
			get { return m_nProjectID; }
		}

		public int LayerTypeID
		{
			get { return RepositoryData.Int(m_xml, "Type", 0); }
		}

		public GCBaseGraphicType BaseGraphicType
		{
			get { return (GCBaseGraphicType)RepositoryData.Enum(m_xml, "BaseGraphicType", typeof(GCBaseGraphicType), GCBaseGraphicType.NONGRAPHIC); }
		}

		public IGCCoordinateSystem CoordinateSystem
		{
			get { return m_data.m_coordinateSystems.FindByID(RepositoryData.Int(m_xml, "CoordinateSystem", 0)); }
		}

		public IGCEntityTypesCollection SupportedEntityTypes
		{
			get
			{
				EntityTypesCollection types = new EntityTypesCollection();
				foreach (string strID in RepositoryData.Names(m_xml, "EntityTypes"))
				{
					types.m_items.Add(m_data.m_entityTypes.FindByID(Convert.ToInt32(strID)));
				}
				return types;
			}
		}

		public IGCEntitiesCollection Entities
		{
			get { return m_entities; }
		}

		public IGCEntity GetEntity(int nIndex, out int nEntityID)
		{
			IGCEntity entity = m_entities[nIndex];
			nEntityID = entity.ID;
			return entity;
		}

		/// <summary>
		/// A new entity of a type this layer holds, with empty extended info.
		/// </summary>
		public IGCEntity CreateEntity(int nEntityTypeID, IGCCredentials iGCCredentials)
		{
			if (!SupportedEntityTypes.Contains(nEntityTypeID))
			{
				throw new CALTEVO.Repository.Shared.GCRepositoryException("Layer " + ID + " holds no entities of type " + nEntityTypeID + ".");
			}
			Entity entity = new Entity(m_data.NextID(), (EntityType)m_data.m_entityTypes.FindByID(nEntityTypeID), this, null);
			lock (m_entities.m_items.SyncRoot)
			{
				m_entities.m_items.Add(entity);
			}
			return entity;
		}

		/// <summary>
		/// Tells the sessions registered for events of a change of the layer.
		/// </summary>
		public void FireNotification(GCEvent gcEvent, int nSessionID, int nSessionIDToExclude)
		{
			m_data.FireEvent(new RepositoryEventArgs(gcEvent, m_nProjectID, ID, 0, null, 0, 0, 0, 0), nSessionID, nSessionIDToExclude);
		}
	}
}
