// Repository server stand-in (stubs/RepositoryServer): IGCEntityType, a class/sub-class of entities.
using System;
using System.Xml;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// An entity type: class and sub-class names, base graphic type and the columns of its extended info.
	/// </summary>
	public class EntityType : ServerObject, IGCEntityType
	{
		private XmlElement m_xml;

		public EntityType(XmlElement e)
		{
			m_xml = e;
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public string ClassName
		{
			get { return RepositoryData.Text(m_xml, "Class", ""); }
		}

		public string Name
		{
			get { return ClassName + " - " + SubClassName; }
		}

		public string SubClassName
		{
			get { return RepositoryData.Text(m_xml, "SubClass", ""); }
			set { throw new NotImplementedException(); }
		}

		public GCBaseGraphicType BaseGraphicType
		{
			get { return (GCBaseGraphicType)RepositoryData.Enum(m_xml, "BaseGraphicType", typeof(GCBaseGraphicType), GCBaseGraphicType.NONGRAPHIC); }
		}

		public bool HasExtendedInfoColumnName(string strColumnName)
		{
			return NewExtendedInfo().Contains(strColumnName);
		}

		/// <summary>
		/// Extended info with this type's columns, all empty (DBNull, as a database row gives them).
		/// </summary>
		public GCExtendedInfo NewExtendedInfo()
		{
			GCExtendedInfo info = new GCExtendedInfo();
			foreach (string strColumn in RepositoryData.Names(m_xml, "ExtendedInfo"))
			{
				info.m_data[strColumn.ToLower()] = DBNull.Value;
			}
			return info;
		}

		/// <summary>
		/// The checklist definition of this type in an environment class (none or one).
		/// </summary>
		public IGCChecklistDefinitionsCollection FindChecklistDefinitionsByEnvironmentClassID(int nEnvClassID)
		{
			ChecklistDefinitionsCollection definitions = new ChecklistDefinitionsCollection();
			XmlElement eDefinition = RepositoryData.Current.FindChecklistDefinition(ID, nEnvClassID);
			if (eDefinition != null)
			{
				definitions.m_items.Add(eDefinition);
			}
			return definitions;
		}

		public bool SystemSupplied { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCEntityClass ParentClass { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string FamiliarName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Description { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCExtendedInfoDefinition ExtendedInfoDefinition { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public IGCExtendedInfoLayoutCollection ExtendedInfoLayout { get { throw new NotImplementedException(); } }
		public IGCAssignedLinkDefinitionsCollection SupportedLinkDefinitions { get { throw new NotImplementedException(); } }
		public bool AllowInteractive { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool RequiresDiskSpace { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool RequiresUniqueName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool FileNamesMatchEntity { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int DefaultFontLookup { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public void Write() { throw new NotImplementedException(); }
	}
}
