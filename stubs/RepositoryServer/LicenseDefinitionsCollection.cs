// Repository server stand-in (stubs/RepositoryServer): IGCLicenseDefinitionsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The licences of a component.
	/// </summary>
	public class LicenseDefinitionsCollection : ServerCollection, IGCLicenseDefinitionsCollection
	{
		public IGCLicenseDefinition this[int index]
		{
			get { return (IGCLicenseDefinition)m_items[index]; }
		}
	}
}
