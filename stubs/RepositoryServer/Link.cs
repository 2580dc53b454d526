// Repository server stand-in (stubs/RepositoryServer): IGCLink, a link of an entity to other entities (its own definition).
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A link: what it propagates (its definition's actions) and the linked entities of one layer of the project.
	/// </summary>
	public class Link : ServerObject, IGCLink, IGCLinkDefinition, IGCLinkedEntities
	{
		private XmlElement m_xml;
		private int m_nProjectID;

		public Link(XmlElement e, int nProjectID)
		{
			m_xml = e;
			m_nProjectID = nProjectID;
		}

		public IGCLinkDefinition LinkDefinition
		{
			get { return this; }
		}

		public IGCLinkedEntities LinkedEntities
		{
			get { return this; }
		}

		public GCLinkActions Actions
		{
			get { return (GCLinkActions)RepositoryData.Enum(m_xml, "Actions", typeof(GCLinkActions), GCLinkActions.None); }
		}

		public IGCEntitiesCollection Entities
		{
			get
			{
				Project project = (Project)RepositoryData.Current.m_projects[m_nProjectID];
				EntitiesCollection entities = new EntitiesCollection();
				foreach (string strID in RepositoryData.Names(m_xml, "Entities"))
				{
					entities.m_items.Add(project.FindEntityByID(RepositoryData.Int(m_xml, "Layer", 0), Convert.ToInt32(strID)));
				}
				return entities;
			}
		}
	}
}
