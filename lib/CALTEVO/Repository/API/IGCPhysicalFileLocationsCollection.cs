using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCPhysicalFileLocation
	/// </summary>
	public interface IGCPhysicalFileLocationsCollection : IEnumerable
	{
		IGCPhysicalFileLocation Add(string strFullPath);
		IGCPhysicalFileLocation AddDispatchCache(string strFullPath);
		void Remove(string strFullPath);
		bool MarkAsValid(string strFullPath, bool bMarkOthersAsInvalid);
		void MarkOriginalAsValid(bool bMarkOthersAsInvalid);
	}
}
