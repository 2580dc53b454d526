// Repository server stand-in (stubs/RepositoryServer): the in-memory repository, loaded from its data file.
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Everything the stand-in serves, read from RepositoryServer.xml and kept in memory (changes are not written back).
	/// </summary>
	public class RepositoryData
	{
		public static RepositoryData Current;

		public Hashtable m_users = new Hashtable(StringComparer.OrdinalIgnoreCase);
		public ComponentDefinitionsCollection m_components = new ComponentDefinitionsCollection();
		public CommandDefinitionsCollection m_commands = new CommandDefinitionsCollection();
		public EntityTypesCollection m_entityTypes = new EntityTypesCollection();
		public LayerTypesCollection m_layerTypes = new LayerTypesCollection();
		public CoordinateSystemsCollection m_coordinateSystems = new CoordinateSystemsCollection();
		public MenuDefinitionsCollection m_menus = new MenuDefinitionsCollection();
		public MachinesCollection m_machines = new MachinesCollection();
		public ColorScheme m_colorScheme;
		public Hashtable m_environments = new Hashtable();
		public ArrayList m_checklistDefinitions = new ArrayList();
		public Hashtable m_projects = new Hashtable();
		public Hashtable m_parameters = new Hashtable();
		public Hashtable m_queues = new Hashtable();
		public Hashtable m_eventRegistrars = new Hashtable();
		public string m_strMachineName = System.Environment.MachineName.ToLower();
		private int m_nLastID = 1000;

		public RepositoryData(string strFile)
		{
			Current = this;
			XmlDocument doc = new XmlDocument();
			doc.Load(strFile);
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("*"))
			{
				switch (e.Name)
				{
					case "User":
						m_users[Text(e, "Name", "")] = Names(e, "Groups");
						break;
					case "Machine":
						m_machines.m_items.Add(new Machine(e));
						break;
					case "Component":
						m_components.m_items.Add(new ComponentDefinition(e));
						break;
					case "Command":
						m_commands.m_items.Add(new CommandDefinition(e, m_components.FindByID(Int(e, "Component", 0))));
						break;
					case "EntityType":
						m_entityTypes.m_items.Add(new EntityType(e));
						break;
					case "LayerType":
						m_layerTypes.m_items.Add(new LayerType(e));
						break;
					case "Environment":
						m_environments[Int(e, "ID", 0)] = new Environment(Int(e, "Class", 0));
						break;
					case "Checklist":
						m_checklistDefinitions.Add(e);
						break;
					case "CoordinateSystem":
						m_coordinateSystems.m_items.Add(new CoordinateSystem(e));
						break;
					case "ColorScheme":
						m_colorScheme = new ColorScheme(e);
						break;
					case "Menu":
						m_menus.m_items.Add(new Menu(e));
						break;
					case "Project":
						m_projects[Int(e, "ID", 0)] = new Project(e);
						break;
					case "Parameter":
						m_parameters[Text(e, "App", "") + "|" + Text(e, "Name", "")] = Encoding.UTF8.GetBytes(e.InnerXml);
						break;
				}
			}
		}

		public int NextID()
		{
			return Interlocked.Increment(ref m_nLastID);
		}

		/// <summary>
		/// Sends an event fired by a session to the event registrars of all sessions but the one to exclude.
		/// </summary>
		public void FireEvent(CALTEVO.Repository.Shared.RepositoryEventArgs args, int nSessionID, int nSessionIDToExclude)
		{
			args.InstanceID = nSessionID;
			args.InstanceIDToExclude = nSessionIDToExclude;
			lock (m_eventRegistrars.SyncRoot)
			{
				foreach (EventRegistrar registrar in m_eventRegistrars.Values)
				{
					if (registrar.m_nSessionID != nSessionIDToExclude)
					{
						registrar.Send(args);
					}
				}
			}
		}

		public Environment FindEnvironment(int nEnvID)
		{
			Environment environment = (Environment)m_environments[nEnvID];
			if (environment == null)
			{
				throw new CALTEVO.Repository.Shared.GCRepositoryException("There is no environment " + nEnvID + " in the repository.");
			}
			return environment;
		}

		/// <summary>
		/// The checklist definition (an XML element) for an entity type in an environment class, or null.
		/// </summary>
		public XmlElement FindChecklistDefinition(int nEntityTypeID, int nEnvClassID)
		{
			foreach (XmlElement e in m_checklistDefinitions)
			{
				if (Int(e, "EnvironmentClass", 0) == nEnvClassID && Array.IndexOf(Names(e, "EntityTypes"), nEntityTypeID.ToString()) >= 0)
				{
					return e;
				}
			}
			return null;
		}

		public static string Text(XmlElement e, string strName, string strDefault)
		{
			return e.HasAttribute(strName) ? e.GetAttribute(strName) : strDefault;
		}

		public static int Int(XmlElement e, string strName, int nDefault)
		{
			return e.HasAttribute(strName) ? Convert.ToInt32(e.GetAttribute(strName)) : nDefault;
		}

		public static bool Bool(XmlElement e, string strName, bool bDefault)
		{
			return e.HasAttribute(strName) ? Convert.ToBoolean(e.GetAttribute(strName)) : bDefault;
		}

		public static object Enum(XmlElement e, string strName, Type enumType, object defaultValue)
		{
			return e.HasAttribute(strName) ? System.Enum.Parse(enumType, e.GetAttribute(strName)) : defaultValue;
		}

		/// <summary>
		/// A comma separated attribute as a list of names (empty when absent).
		/// </summary>
		public static string[] Names(XmlElement e, string strName)
		{
			string strValue = Text(e, strName, "").Trim();
			return (strValue == "") ? new string[0] : strValue.Split(',');
		}
	}
}
