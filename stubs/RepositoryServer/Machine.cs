// Repository server stand-in (stubs/RepositoryServer): IGCMachine, a machine sub-tasks may be dispatched to.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A processing machine: its name, whether it is enabled and for whom.
	/// </summary>
	public class Machine : ServerObject, IGCMachine
	{
		private XmlElement m_xml;

		public Machine(XmlElement e)
		{
			m_xml = e;
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public string MachineName
		{
			get { return RepositoryData.Text(m_xml, "Name", ""); }
		}

		public string Description
		{
			get { return RepositoryData.Text(m_xml, "Description", ""); }
		}

		public bool Enabled
		{
			get { return RepositoryData.Bool(m_xml, "Enabled", true); }
		}

		public string[] UserOrGroupNames
		{
			get { return RepositoryData.Names(m_xml, "Groups"); }
		}
	}
}
