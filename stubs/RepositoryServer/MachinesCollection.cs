// Repository server stand-in (stubs/RepositoryServer): IGCMachinesCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The processing machines of the repository.
	/// </summary>
	public class MachinesCollection : ServerObject, IGCMachinesCollection
	{
		public ArrayList m_items = new ArrayList();

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}
	}
}
