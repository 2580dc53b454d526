// Repository server stand-in (stubs/RepositoryServer): IGCMachinesCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The processing machines of the repository.
	/// </summary>
	public class MachinesCollection : ServerCollection, IGCMachinesCollection
	{
	}
}
