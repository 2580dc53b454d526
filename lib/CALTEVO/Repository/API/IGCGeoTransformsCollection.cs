using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCGeoTransform
	/// </summary>
	public interface IGCGeoTransformsCollection : IEnumerable
	{
		IGCGeoTransform FindByIDs(int nFromDatumID, int nToDatumID);
	}
}
