// Repository server stand-in (stubs/RepositoryServer): IGCEntitiesCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The entities of a layer, or those of one entity type.
	/// </summary>
	public class EntitiesCollection : ServerCollection, IGCEntitiesCollection
	{
		public IGCEntity this[int index]
		{
			get { return (IGCEntity)m_items[index]; }
		}

		public IGCEntity FindByID(int nEntityID)
		{
			foreach (Entity entity in new ArrayList(m_items))
			{
				if (entity.ID == nEntityID)
				{
					return entity;
				}
			}
			return null;
		}

		public IGCEntitiesCollection FindByType(int nEntityTypeID)
		{
			EntitiesCollection entities = new EntitiesCollection();
			foreach (Entity entity in new ArrayList(m_items))
			{
				if (entity.EntityTypeID == nEntityTypeID)
				{
					entities.m_items.Add(entity);
				}
			}
			return entities;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// The entity with this ID (null if none) and the queues given that hold it: 1 the active queue, 2 the selection, 4 the
		/// working set (GCEntitySurrogate.SetByID reads them so).
		/// </summary>
		public IGCEntity PrivateFindByID(GCStatusValues gcDummyStatusValue, int nEntityID, IGCQueue iActiveQueue, IGCQueue iSelectionQueue, IGCQueue iWSQueue, out int nInQueues)
		{
			IGCQueue[] queues = { iActiveQueue, iSelectionQueue, iWSQueue };
			nInQueues = 0;
			for (int i = 0; i < queues.Length; i++)
			{
				if (queues[i] != null && queues[i].Contains(nEntityID))
				{
					nInQueues |= 1 << i;
				}
			}
			return FindByID(nEntityID);
		}

		public IGCEntitiesCollection FindByClassID(int nEntityClassID) { throw new NotImplementedException(); }
		public IGCEntitiesCollection FindByParentID(int nParentID) { throw new NotImplementedException(); }
		public IGCEntitiesCollection FindByGraphic(IGCGraphic iGCGraphic, int nCoordSysID) { throw new NotImplementedException(); }
		public IGCEntitiesCollection FindByGraphicMBR(IGCGraphic iGCGraphic, int nCoordSysID, double dOveredge) { throw new NotImplementedException(); }
		public int GraphicCount { get { throw new NotImplementedException(); } }
		public void DeleteAll() { throw new NotImplementedException(); }
		public string[] GetBestFileForEntities(string strMachineName, GCPhysicalFileType type) { throw new NotImplementedException(); }
		public string[] GetBestFileForEntities(string strMachineName, int[] nEntityIDs, GCPhysicalFileType type) { throw new NotImplementedException(); }
		public void SetStatusValue(GCStatusValues gcStatusValue, bool gcValue, int nIDKey, IGCCredentials iGCCredentials, int nTimeout) { throw new NotImplementedException(); }
	}
}
