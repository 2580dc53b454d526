using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Specialized typed collection for IGCPhysicalFile
	/// </summary>
	public interface IGCPhysicalFilesCollection : IEnumerable, IDisposable
	{
		int Count {get;}
		IGCPhysicalFile this[int index] {get;}
		IGCPhysicalFilesCollection FindByType(GCPhysicalFileType type);
	}
}
