using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCSinglePoint
	/// </summary>
	public interface IGCPointsCollection : IEnumerable
	{
		int Count {get;}
		IGCSinglePoint this[int index] {get;}
		int Add(IGCSinglePoint iGCPoint);
		double XMin {get;}
		double XMax {get;}
		double YMin {get;}
		double YMax {get;}
	}
}
