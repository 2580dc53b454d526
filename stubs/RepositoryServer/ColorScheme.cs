// Repository server stand-in (stubs/RepositoryServer): IGCColorScheme, the colours a map client paints entities with.
using System;
using System.Collections;
using System.Xml;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The colour scheme of the data file: symbology (handed out by value, null when the data file has none) of the system
	/// states, of the transition state fills and of entity types per environment class; the checklist step colours and the
	/// colour of a completed checklist.
	/// </summary>
	public class ColorScheme : ServerObject, IGCColorScheme
	{
		private XmlElement m_xml;
		private Hashtable m_symbology = new Hashtable();
		private ColorsCollection m_colors = new ColorsCollection();

		public ColorScheme(XmlElement e)
		{
			m_xml = e;
			foreach (XmlElement eSymbology in e.SelectNodes("Symbology"))
			{
				GCSymbologyDefinition symbology = new GCSymbologyDefinition();
				symbology.LineColor = RepositoryData.Int(eSymbology, "LineColor", 0);
				symbology.FillColor = RepositoryData.Int(eSymbology, "FillColor", 0);
				symbology.Style = RepositoryData.Int(eSymbology, "Style", 0);
				symbology.Width = RepositoryData.Int(eSymbology, "Width", 1);
				string strKey = eSymbology.HasAttribute("System") ? "System" + Convert.ToInt32(RepositoryData.Enum(eSymbology, "System", typeof(GCSystemSymbology), 0)) :
					eSymbology.HasAttribute("Fill") ? "Fill" + Convert.ToInt32(RepositoryData.Enum(eSymbology, "Fill", typeof(GCSystemFillSymbology), 0)) :
					"Type" + RepositoryData.Int(eSymbology, "EntityType", 0) + "," + RepositoryData.Int(eSymbology, "EnvironmentClass", 0);
				m_symbology[strKey] = symbology;
			}
			foreach (XmlElement eColor in e.SelectNodes("Color"))
			{
				m_colors.m_items.Add(new StepColor(eColor));
			}
		}

		public IGCSymbologyDefinition GetSystemSymbology(GCSystemSymbology sysSymbol)
		{
			return (IGCSymbologyDefinition)m_symbology["System" + (int)sysSymbol];
		}

		public IGCSymbologyDefinition GetSystemFillSymbology(GCSystemFillSymbology sysSymbol)
		{
			return (IGCSymbologyDefinition)m_symbology["Fill" + (int)sysSymbol];
		}

		public IGCSymbologyDefinition GetEntityTypeSymbology(int nEntityTypeID, int nEnvClassID)
		{
			return (IGCSymbologyDefinition)m_symbology["Type" + nEntityTypeID + "," + nEnvClassID];
		}

		public IGCColorsCollection GetChecklistStepColorDefinitions(bool bForModify)
		{
			return m_colors;
		}

		public int ChecklistCompleteColor
		{
			get { return RepositoryData.Int(m_xml, "CompleteColor", 0); }
		}

		public IGCSymbologyDefinition SetEntityTypeSymbology(int nEntityTypeID, int nEnvClassID, IGCSymbologyDefinition gcNewSymbology) { throw new NotImplementedException(); }
	}
}
