// Repository server stand-in (stubs/RepositoryServer): IGCPhysicalFileLocation, one copy of a physical file.
using System;
using CALTEVO.Repository.API;
using QuaneRex;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A copy of a file: the original (in the warehouse) or a cache, valid or not, on the machine the data file names (a share
	/// mounted at the same path everywhere), else on the machine of its UNC path, else on this machine.
	/// </summary>
	public class PhysicalFileLocation : ServerObject, IGCPhysicalFileLocation
	{
		private string m_strFullPath;
		private bool m_bOriginal;
		private bool m_bWarehouse;
		private bool m_bDispatchCache;
		public bool m_bValid;
		public string m_strMachine;

		public PhysicalFileLocation(string strFullPath, bool bOriginal, bool bWarehouse, bool bDispatchCache, bool bValid)
		{
			m_strFullPath = strFullPath;
			m_bOriginal = bOriginal;
			m_bWarehouse = bWarehouse;
			m_bDispatchCache = bDispatchCache;
			m_bValid = bValid;
		}

		public string FullPath
		{
			get { return m_strFullPath; }
		}

		public string Machine
		{
			get
			{
				if (m_strMachine != null)
				{
					return m_strMachine;
				}
				string strMachine = NetworkShare.GetMachineNameFromUNCPath(m_strFullPath);
				return (strMachine == "") ? RepositoryData.Current.m_strMachineName : strMachine;
			}
		}

		public bool Original
		{
			get { return m_bOriginal; }
		}

		public bool Warehouse
		{
			get { return m_bWarehouse; }
		}

		public bool DispatchCache
		{
			get { return m_bDispatchCache; }
		}

		public bool Valid
		{
			get { return m_bValid; }
		}
	}
}
