using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using CALTEVO.Repository.API;
using System.Net;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Runtime.Serialization.Formatters;

namespace CALTEVO.Repository.Client
{
	public class GCRepository 
	{
		private static bool	bInitialized = false;
		private static string strRepositoryConnectString = "tcp://localhost:8000/CALTEVORepository";

		private GCRepository()
		{
		}

		private static IGCRemoteUtility GetRemoteUtility()
		{
			InitializeRemoting();
			IGCRemoteUtility remote = (IGCRemoteUtility)Activator.GetObject(typeof(IGCRemoteUtility), strRepositoryConnectString);
			try 
			{
				remote.ValidateClientVersion(GCVersion.MAJOR, GCVersion.MINOR, GCVersion.BUILD, GCVersion.REVISION);
			}
			catch (CALTEVO.Repository.Shared.GCRepositoryException r)
			{
				throw new CALTEVO.Repository.Shared.GCRepositoryException(r.Message);
			}
			catch
			{
				string versionError = Strings.GetString("ERR_VersionMismatch");
				string error = String.Format(versionError, (int)GCVersion.MAJOR, (int)GCVersion.MINOR, (int)GCVersion.BUILD, (int)GCVersion.REVISION);
				throw new CALTEVO.Repository.Shared.GCRepositoryException(error);
			}
			return remote;
		}
	
		public static IGCUtility GetIGCUtility()
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCUtility();
		}

		public static IGCSystemInfo GetIGCSystemInfo(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCSystemInfo(iGCCreds);
		}

		public static IGCRepositoryDB GetIGCRepositoryDB(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCRepositoryDB(iGCCreds);
		}

		public static IGCColorScheme GetIGCColorScheme(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCColorScheme(iGCCreds);
		}

		public static IGCEntityTypesCollection GetIGCEntityTypesCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCEntityTypesCollection(iGCCreds);
		}

		public static IGCEntityClassesCollection GetIGCEntityClassesCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCEntityClassesCollection(iGCCreds);
		}

		public static IGCMachinesCollection GetIGCMachinesCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCMachinesCollection(iGCCreds);
		}

		public static IGCTasksCollection GetIGCTasksCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCTasksCollection(iGCCreds);
		}

		public static IGCCommandDefinitionsCollection GetIGCCommandDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCCommandDefinitionsCollection(iGCCreds);
		}

		public static IGCLayerTypesCollection GetIGCLayerTypesCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCLayerTypesCollection(iGCCreds);
		}

		public static IGCLayerClassesCollection GetIGCLayerClassesCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCLayerClassesCollection(iGCCreds);
		}

		public static IGCEnvironmentsCollection GetIGCEnvironmentsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCEnvironmentsCollection(iGCCreds);
		}

		public static IGCEnvironmentClassesCollection GetIGCEnvironmentClassesCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCEnvironmentClassesCollection(iGCCreds);
		}

		public static IGCChecklistDefinitionsCollection GetIGCChecklistDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCChecklistDefinitionsCollection(iGCCreds);
		}

		public static IGCChecklistStepDefinitionsCollection GetIGCChecklistStepDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCChecklistStepDefinitionsCollection(iGCCreds);
		}

		public static IGCCoordinateSystemsCollection GetIGCCoordinateSystemsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCCoordinateSystemsCollection(iGCCreds);
		}

		public static IGCMenuDefinitionsCollection GetIGCMenuDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCMenuDefinitionsCollection(iGCCreds);
		}

		public static IGCExtendedInfoDefinitionsCollection GetIGCExtendedInfoDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCExtendedInfoDefinitionsCollection(iGCCreds);
		}

		public static IGCLinkDefinitionsCollection GetIGCLinkDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCLinkDefinitionsCollection(iGCCreds);
		}

		public static IGCLicenseDefinitionsCollection GetIGCLicenseDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCLicenseDefinitionsCollection(iGCCreds);
		}

		public static IGCComponentDefinitionsCollection GetIGCComponentDefinitionsCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCComponentDefinitionsCollection(iGCCreds);
		}

		public static IGCLicenseInfosCollection GetIGCLicenseInfosCollection(IGCCredentials iGCCreds)
		{
			IGCRemoteUtility remote = GetRemoteUtility();
			return remote.GetIGCLicenseInfosCollection(iGCCreds);
		}

		private static	string		m_strRepository = "LOCALHOST";
		public static string Repository
		{
			get
			{
				InitializeRemoting();
				return m_strRepository;
			}
		}

		private static void InitializeRemoting()
		{
			if (bInitialized)  return;
			int nPort = 8000;
			RegistryKey keyGarnoNo = Registry.LocalMachine.OpenSubKey(@"Software\CALTEVO\GarnoNo");	// This is the machine based registry
			if (keyGarnoNo != null)
			{
				String tmp = (String) keyGarnoNo.GetValue("ServerName");
				if (tmp != null)
					if (tmp != "") m_strRepository = tmp;
				int tmpPort = (int) keyGarnoNo.GetValue("Port", 8000);
				if (tmpPort > 0)
					nPort = tmpPort;
			}

			strRepositoryConnectString = string.Format("tcp://{0}:{1}/{2}", m_strRepository, nPort, "CALTEVORepository");

			// Check if RepHostGUI is running and start it
			if (m_strRepository == "LOCALHOST")
			{
				if (System.Diagnostics.Process.GetProcessesByName("RepHostGUI").Length == 0)
				{
					string sAppPath = "";
					const string REGKEY = @"Software\CALTEVO\GarnoNo Server";
					RegistryKey currentuserRegKey = Registry.LocalMachine.OpenSubKey(REGKEY);
					if (currentuserRegKey != null)
					{
						sAppPath = (string)currentuserRegKey.GetValue("PathName", "");
						currentuserRegKey.Close();
					}
					string sPath = Path.Combine(sAppPath, "RepHostGUI.exe");
					FileInfo f = new FileInfo(sPath);
					if (!f.Exists)
					{
						throw new CALTEVO.Repository.Shared.GCRepositoryException(Strings.GetString("ERR_NoRepositoryContact"));
					}
					else
					{
						ProcessStartInfo psi = new ProcessStartInfo(sPath);
						psi.WorkingDirectory = sAppPath;
						Process p = Process.Start(psi);
						p.WaitForInputIdle();
						System.Threading.Thread.Sleep(2000);
					}
				}
			}

			// Check if GCRemote is running and start it
			if (System.Diagnostics.Process.GetProcessesByName("GCRemote").Length == 0)
			{
				string sAppPath = "";
				const string REGKEY = @"Software\CALTEVO\GarnoNo Client";
				RegistryKey currentuserRegKey = Registry.LocalMachine.OpenSubKey(REGKEY);
				if (currentuserRegKey != null)
				{
					sAppPath = (string)currentuserRegKey.GetValue("PathName");
					currentuserRegKey.Close();
				}
				if (sAppPath != null && sAppPath != "")
				{
					string sPath = Path.Combine(sAppPath, "GCRemote.exe");
					FileInfo f = new FileInfo(sPath);
					if (f.Exists)
					{
						ProcessStartInfo psi = new ProcessStartInfo(sPath);
						psi.WorkingDirectory = sAppPath;
						Process p = Process.Start(psi);
						p.WaitForInputIdle();
					}
				}
			}

			RemotingConfiguration.ApplicationName = "CALTEVORepository";
			BinaryServerFormatterSinkProvider	p_Serv =	new BinaryServerFormatterSinkProvider();
			p_Serv.TypeFilterLevel = TypeFilterLevel.Full;
			BinaryClientFormatterSinkProvider p_Client = new	BinaryClientFormatterSinkProvider();
			IDictionary p_Channel = new Hashtable();
			p_Channel["port"] = 0;
			TcpChannel tcpChannel = new TcpChannel(p_Channel,p_Client,p_Serv);
			ChannelServices.RegisterChannel(tcpChannel, false);
			bInitialized = true;

			// look up client IP address
			IPHostEntry iph = Dns.GetHostEntry(Dns.GetHostName());
			bool bValidIPAddress = false;
			foreach (IPAddress ip in iph.AddressList)
			{
				byte[] tmpAddr = ip.GetAddressBytes();
				if (tmpAddr != null)
					if (tmpAddr.Length > 0)
					{
						bValidIPAddress = false;
						for (int i=0;  i < tmpAddr.Length;  i++)
							if (tmpAddr[i] != 0)
							{
								bValidIPAddress = true;
								break;
							}
					}
			}
			if (bValidIPAddress == false)
				throw new CALTEVO.Repository.Shared.GCRepositoryException(Strings.GetString("ERR_NoClientIP"));
			// look up server IP address
			iph = Dns.GetHostEntry(m_strRepository);
			IPAddress iRepository = null;
			foreach (IPAddress ip in iph.AddressList)
			{
				byte[] tmpAddr = ip.GetAddressBytes();
				if (tmpAddr != null)
					if (tmpAddr.Length > 0)
						for (int i=0;  i < tmpAddr.Length;  i++)
							if (tmpAddr[i] != 0)
							{
								iRepository = ip;
								break;
							}
			}
			if (iRepository == null)
				throw new CALTEVO.Repository.Shared.GCRepositoryException(string.Format(Strings.GetString("ERR_NoServerIP"), m_strRepository));

			IGCRemoteUtility remote = (IGCRemoteUtility)Activator.GetObject(typeof(IGCRemoteUtility), strRepositoryConnectString);

			try
			{
				IGCUtility util = remote.GetIGCUtility();
				if (util != null)
					util.Dispose();
			}
			catch(Exception e)
			{
				string	strTmpMessage = string.Format(Strings.GetString("ERR_NoRepositoryContactGeneral"), m_strRepository, iRepository.ToString(), e.Message);
				throw new CALTEVO.Repository.Shared.GCRepositoryException(strTmpMessage);
			}
		}
	}
}
