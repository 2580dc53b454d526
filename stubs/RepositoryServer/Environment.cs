// Repository server stand-in (stubs/RepositoryServer): IGCEnvironment, a working environment of an environment class.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// An environment; checklists belong to its class.
	/// </summary>
	public class Environment : ServerObject, IGCEnvironment
	{
		private EnvironmentClass m_class;

		public Environment(int nClassID)
		{
			m_class = new EnvironmentClass(nClassID);
		}

		public IGCEnvironmentClass ParentClass
		{
			get { return m_class; }
		}
	}
}
