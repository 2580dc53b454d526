// Repository server stand-in (stubs/RepositoryServer): IGCEnvironmentClass.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The class of an environment, known by its ID.
	/// </summary>
	public class EnvironmentClass : ServerObject, IGCEnvironmentClass
	{
		private int m_nID;

		public EnvironmentClass(int nID)
		{
			m_nID = nID;
		}

		public int ID
		{
			get { return m_nID; }
		}
	}
}
