// Repository server stand-in (stubs/RepositoryServer): IGCLicenseDefinitionsCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The licences of a component.
	/// </summary>
	public class LicenseDefinitionsCollection : ServerObject, IGCLicenseDefinitionsCollection
	{
		public ArrayList m_items = new ArrayList();

		public int Count
		{
			get { return m_items.Count; }
		}

		public IGCLicenseDefinition this[int index]
		{
			get { return (IGCLicenseDefinition)m_items[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}
	}
}
