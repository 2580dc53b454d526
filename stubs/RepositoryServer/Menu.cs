// Repository server stand-in (stubs/RepositoryServer): IGCMenu, a menu definition entry and its sub-items.
using System;
using System.Collections;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A menu bar, menu, command item or separator, with its sub-items (nested Menu elements of the data file).
	/// </summary>
	public class Menu : ServerObject, IGCMenu
	{
		private XmlElement m_xml;
		private ArrayList m_subItems = new ArrayList();

		public Menu(XmlElement e)
		{
			m_xml = e;
			foreach (XmlElement eSub in e.SelectNodes("Menu"))
			{
				m_subItems.Add(new Menu(eSub));
			}
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public GCMenuType Type
		{
			get { return (GCMenuType)RepositoryData.Enum(m_xml, "Type", typeof(GCMenuType), GCMenuType.COMMAND); }
		}

		public string DisplayText
		{
			get { return RepositoryData.Text(m_xml, "Text", ""); }
		}

		public string CommandTag
		{
			get { return RepositoryData.Text(m_xml, "Command", ""); }
		}

		public string CommandParam1
		{
			get { return RepositoryData.Text(m_xml, "Parameter", ""); }
		}

		public string[] UserOrGroupNames
		{
			get { return RepositoryData.Names(m_xml, "Groups"); }
		}

		public bool SystemSupplied
		{
			get { return RepositoryData.Bool(m_xml, "SystemSupplied", false); }
		}

		public IEnumerable SubItems
		{
			get { return new ArrayList(m_subItems); }
		}
	}
}
