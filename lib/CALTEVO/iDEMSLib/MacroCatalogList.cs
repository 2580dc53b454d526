/*
 * Holds the list of macro catalog names, stored as one parameter in the repository under a master
 * name. The loaded master name becomes Name, and Name is the key used when saving. So Name must be
 * set, either by a load or through the setter, before saving. The overloads without an application
 * name use "Lidar1 Macros" and "Catalogs".
 */
using System.Collections;

using CALTEVO.Repository.API;
using CALTEVO.Repository;

namespace CALTEVO.iDEMSLib
{
	public class MacroCatalogList
	{
		public const string MacroCatalogsAppName					= "Lidar1 Macros";
		public const string MacroCatalogsMasterCatalogName			= "Catalogs";	//note: this is the ~SPECIAL_PURPOSE.* IRepConnection.ParameterCollection.Item(name) pv to set/store the Catalogs string list
		public const string ActiveCatalogExtension					= ".activeCatalog";
		private string m_name;
		private ArrayList m_catalogList = new ArrayList();

		public MacroCatalogList()
		{
		}

		public ArrayList CatalogNames
		{
			get
			{
				return m_catalogList;
			}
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

		public void LoadListFromRepository(IGCUtility iGCUtility,string ApplicationName, 
											string MasterCatalogName)
		{
			// Replaces the list reference entirely. If no value is stored, the list is an empty
			// ArrayList.
			m_catalogList = (ArrayList)iGCUtility.GetParameterValue(ApplicationName,
				MasterCatalogName, new ArrayList());
			m_name = MasterCatalogName;
		}// LoadListFromRepository

		public void LoadListFromRepository(IGCUtility iGCUtility)
		{
			LoadListFromRepository(iGCUtility, MacroCatalogsAppName, 
					MacroCatalogsMasterCatalogName);
		}// LoadListFromRepository

		public void SaveListToRepository(IGCUtility iGCUtility,string ApplicationName,
											bool bFlush)
		{
			// Writes under m_name, so a list that was never loaded or named is saved under a null
			// key.
			iGCUtility.SetParameterValue(ApplicationName, m_name, m_catalogList);
			if (bFlush)
				iGCUtility.WriteParameters();
		}// SaveListToRepository

		public void SaveListToRepository(IGCUtility iGCUtility, bool bFlush)
		{
			SaveListToRepository(iGCUtility, MacroCatalogsAppName, bFlush);
		}// SaveListToRepository

	}
}
