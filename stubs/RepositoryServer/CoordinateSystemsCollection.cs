// Repository server stand-in (stubs/RepositoryServer): IGCCoordinateSystemsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The coordinate systems of the repository; new ones are made from .prj data.
	/// </summary>
	public class CoordinateSystemsCollection : ServerCollection, IGCCoordinateSystemsCollection
	{
		public IGCCoordinateSystem this[int index]
		{
			get { return (IGCCoordinateSystem)m_items[index]; }
		}

		public IGCCoordinateSystem FindByID(int nCoordSysID)
		{
			foreach (CoordinateSystem cs in m_items)
			{
				if (cs.ID == nCoordSysID)
				{
					return cs;
				}
			}
			return null;
		}

		public IGCCoordinateSystem Create(GCCoordinateSystemDataFormat format, string strName, byte[] data, string strVertCSFile)
		{
			CoordinateSystem cs = new CoordinateSystem(RepositoryData.Current.NextID(), data, strVertCSFile);
			lock (m_items.SyncRoot)
			{
				m_items.Add(cs);
			}
			return cs;
		}

		public IGCCoordinateSystem CreateGeocentric() { throw new NotImplementedException(); }
		public IGCCoordinateSystem Create(GCCoordinateSystemDataFormat format, string strName, byte[] data, string strVertCSFile, GCLocalCoordinateSystemAdjustmentType localType, object objLocalData) { throw new NotImplementedException(); }
		public IGCCoordinateSystem Create(IGCCoordinateSystem iGCCoordSystem, GCLocalCoordinateSystemAdjustmentType localType, object objLocalData) { throw new NotImplementedException(); }
		public IGCCoordinateSystem Find(GCCoordinateSystemDataFormat format, byte[] data, string strVertCSFile, GCLocalCoordinateSystemAdjustmentType localType, object objLocalData) { throw new NotImplementedException(); }
		public int Add(IGCCoordinateSystem gcCoordSystem) { throw new NotImplementedException(); }
		public void Remove(IGCCoordinateSystem gcCoordSystem) { throw new NotImplementedException(); }
	}
}
