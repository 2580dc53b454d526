// Repository server stand-in (stubs/RepositoryServer): IGCCommandDefinition, a command of a component.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A command: its tag, component, who may run it, the lock it takes and how it may be dispatched.
	/// </summary>
	public class CommandDefinition : ServerObject, IGCCommandDefinition
	{
		private XmlElement m_xml;
		private IGCComponentDefinition m_component;

		public CommandDefinition(XmlElement e, IGCComponentDefinition component)
		{
			m_xml = e;
			m_component = component;
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public string CommandTag
		{
			get { return RepositoryData.Text(m_xml, "Tag", ""); }
			set { throw new NotImplementedException(); }
		}

		public string Description
		{
			get { return RepositoryData.Text(m_xml, "Description", ""); }
			set { throw new NotImplementedException(); }
		}

		public string[] UserOrGroupNames
		{
			get { return RepositoryData.Names(m_xml, "Groups"); }
			set { throw new NotImplementedException(); }
		}

		public IGCComponentDefinition ComponentDefinition
		{
			get { return m_component; }
			set { throw new NotImplementedException(); }
		}

		public GCEntityLockAction LockAction
		{
			get { return (GCEntityLockAction)RepositoryData.Enum(m_xml, "LockAction", typeof(GCEntityLockAction), GCEntityLockAction.NONE); }
			set { throw new NotImplementedException(); }
		}

		public int LockActionTimeout
		{
			get { return RepositoryData.Int(m_xml, "LockActionTimeout", 0); }
			set { throw new NotImplementedException(); }
		}

		public bool SupportsMultipleEntities
		{
			get { return RepositoryData.Bool(m_xml, "SupportsMultipleEntities", false); }
			set { throw new NotImplementedException(); }
		}

		public bool SupportsDispatch
		{
			get { return RepositoryData.Bool(m_xml, "SupportsDispatch", false); }
			set { throw new NotImplementedException(); }
		}

		public bool SupportsSplitQueueWhenDispatched
		{
			get { return RepositoryData.Bool(m_xml, "SupportsSplitQueueWhenDispatched", false); }
			set { throw new NotImplementedException(); }
		}

		public bool AutoCacheWhenDispatched
		{
			get { return RepositoryData.Bool(m_xml, "AutoCacheWhenDispatched", false); }
			set { throw new NotImplementedException(); }
		}

		public bool SystemSupplied { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string[] Machines { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool ValidateMachine(string strMachine) { throw new NotImplementedException(); }
		public void Write() { throw new NotImplementedException(); }
		public string Parameters { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool TransferOwnership { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCCommandParametersCollection CommandParameters { get { throw new NotImplementedException(); } }
	}
}
