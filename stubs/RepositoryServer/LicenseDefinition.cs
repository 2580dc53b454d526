// Repository server stand-in (stubs/RepositoryServer): IGCLicenseDefinition, a licence a component needs.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A named licence (the stand-in never grants one).
	/// </summary>
	public class LicenseDefinition : ServerObject, IGCLicenseDefinition
	{
		private string m_strName;

		public LicenseDefinition(string strName)
		{
			m_strName = strName;
		}

		public string Name
		{
			get { return m_strName; }
		}
	}
}
