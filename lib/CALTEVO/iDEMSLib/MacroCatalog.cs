/*
 * Keeps named macros in insertion order together with a by-name lookup, and persists them through
 * IGCUtility parameters. A catalog is stored as its macros plus a string list of their names under
 * the key "<catalog name>.cat". Loading reads that name list and rebuilds each macro from it.
 * Saving and deleting handle each macro without flushing, then flush once at the end if asked.
 */
using System.Collections;

using CALTEVO.Repository.API;
using CALTEVO.Repository;

namespace CALTEVO.iDEMSLib
{
	public class MacroCatalog
	{
		private ArrayList m_macros = new ArrayList();
		private Hashtable m_htNameLookup = new Hashtable();
		private string m_name = "";

		public MacroCatalog()
		{
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public ArrayList Macros
		{
			get
			{
				return m_macros;
			}
		}

		public void AddMacro(Macro macro)
		{
			m_macros.Add(macro);
			// Hashtable.Add throws on a duplicate macro name.
			m_htNameLookup.Add(macro.Name, macro);
		}

		public void SaveToRepository(IGCUtility iGCUtility, string ApplicationName, bool bFlush)
		{
			ArrayList nameList = new ArrayList();
			foreach (Macro macro in this.Macros)
			{
				nameList.Add(macro.Name);
				// Per-macro writes pass false for flushing, so at most one WriteParameters call
				// happens, at the end.
				macro.SaveToRepository(iGCUtility, ApplicationName, Name, false);
			}
			iGCUtility.SetParameterValue(ApplicationName, pvCatalogName(Name), nameList);
			if (bFlush)
				iGCUtility.WriteParameters();
		}// SaveToRepository

		public void LoadMacrosFromRepository(IGCUtility iGCUtility, string ApplicationName, string CatalogName)
		{
			this.Macros.Clear();
			m_htNameLookup.Clear();
			m_name = CatalogName;
			// A missing catalog yields the empty default list, leaving the catalog empty.
			ArrayList macroNameList = (ArrayList)iGCUtility.GetParameterValue(ApplicationName, pvCatalogName(CatalogName), new ArrayList());
			foreach (string MacroName in macroNameList)
			{
				Macro macro = new Macro();
				macro.LoadFromRepository(iGCUtility, ApplicationName, CatalogName, MacroName);
				AddMacro(macro);
			}
		}// LoadMacrosFromRepository

		public void DeleteFromRepository(IGCUtility iGCUtility, string ApplicationName, bool bFlush)
		{
			foreach (Macro macro in this.Macros)
				macro.DeleteFromRepository(iGCUtility, ApplicationName, m_name, false);
			// Setting the catalog's name-list parameter to null stands for its removal.
			iGCUtility.SetParameterValue(ApplicationName, pvCatalogName(Name), null);
			if (bFlush)
				iGCUtility.WriteParameters();
		}// DeleteFromRepository

		public Macro this[string macroName]
		{
			get
			{
				// Returns null for an unknown name.
				return (Macro)m_htNameLookup[macroName];
			}
		}

		private string pvCatalogName(string CatalogName)
		{
			return CatalogName+".cat";
		}
	}
}
