// Repository server stand-in (stubs/RepositoryServer): IGCComponentDefinition, a program the repository launches.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A component: its program, how it is launched and the licences it needs.
	/// </summary>
	public class ComponentDefinition : ServerObject, IGCComponentDefinition
	{
		private XmlElement m_xml;
		private LicenseDefinitionsCollection m_licenses = new LicenseDefinitionsCollection();

		public ComponentDefinition(XmlElement e)
		{
			m_xml = e;
			foreach (string strLicense in RepositoryData.Names(e, "Licenses"))
			{
				m_licenses.m_items.Add(new LicenseDefinition(strLicense));
			}
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public Guid ComponentID
		{
			get { return new Guid(RepositoryData.Text(m_xml, "ComponentID", "")); }
			set { throw new NotImplementedException(); }
		}

		public string Name
		{
			get { return RepositoryData.Text(m_xml, "Name", ""); }
			set { throw new NotImplementedException(); }
		}

		public string Description
		{
			get { return RepositoryData.Text(m_xml, "Description", ""); }
			set { throw new NotImplementedException(); }
		}

		public string CommandToExecute
		{
			get { return RepositoryData.Text(m_xml, "CommandToExecute", ""); }
			set { throw new NotImplementedException(); }
		}

		public int SuccessExitCode
		{
			get { return RepositoryData.Int(m_xml, "SuccessExitCode", 0); }
			set { throw new NotImplementedException(); }
		}

		public GCCommandType CommandType
		{
			get { return (GCCommandType)RepositoryData.Enum(m_xml, "CommandType", typeof(GCCommandType), GCCommandType.XC); }
			set { throw new NotImplementedException(); }
		}

		public bool GarnoNoComponent
		{
			get { return RepositoryData.Bool(m_xml, "GarnoNoComponent", true); }
			set { throw new NotImplementedException(); }
		}

		public bool PerformLicensePreCheck
		{
			get { return RepositoryData.Bool(m_xml, "PerformLicensePreCheck", false); }
			set { throw new NotImplementedException(); }
		}

		public IGCLicenseDefinitionsCollection Licenses
		{
			get { return m_licenses; }
		}

		public bool Determinate { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool PromptForStatus { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool RegistrationExpected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool RequiresMapCoreLicense { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool SystemSupplied { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Write() { throw new NotImplementedException(); }
	}
}
