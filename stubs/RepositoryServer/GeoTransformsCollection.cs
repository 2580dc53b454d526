// Repository server stand-in (stubs/RepositoryServer): IGCGeoTransformsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The datum transformations defined for a project, one for each direction between two datums.
	/// </summary>
	public class GeoTransformsCollection : ServerCollection, IGCGeoTransformsCollection
	{
		/// <summary>
		/// The transformation from one datum to the other, or null when the project defines none.
		/// </summary>
		public IGCGeoTransform FindByIDs(int nFromDatumID, int nToDatumID)
		{
			foreach (GeoTransform transform in m_items)
			{
				if (transform.FromDatumID == nFromDatumID && transform.ToDatumID == nToDatumID)
				{
					return transform;
				}
			}
			return null;
		}
	}
}
