// Repository server stand-in (stubs/RepositoryServer): base of the objects it serves by reference.
using System;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// An object of the stand-in's in-memory repository, served by reference over .NET Remoting while the server runs.
	/// </summary>
	public class ServerObject : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
