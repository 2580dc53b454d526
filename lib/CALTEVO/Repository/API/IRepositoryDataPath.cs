/*
 * Declares a storage location with space figures, and a collection of such locations that can be
 * indexed, enumerated, found, added and removed by path.
 */
using System;
using System.Collections;

namespace CALTEVO.Repository.API
{
	public interface IGCRepositoryDataPath
	{
		// Data Members
		String RepositoryDataPath{get;}
		/// <summary>
		/// RepositorySpace is the only settable space figure; ReservedSpace and AvailableSpace are
		/// read-only.
		/// </summary>
		int RepositorySpace{get; set;}
		int ReservedSpace{get;}
		int AvailableSpace{get;}
	}

	public interface IGCRepositoryDataPathsCollection:IEnumerable
	{
		// Collection Members
		IGCRepositoryDataPath this[int index]{get;}
		int Count{get;}

		// Collection Methods
		IGCRepositoryDataPath Find(String strRepositoryDataPath);
		IGCRepositoryDataPath Add(String strRepositoryDataPath, int nAvailableRepositorySpace);
		void Remove(String strRepositoryDataPath);
	}
}
