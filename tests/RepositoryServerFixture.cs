using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// The test classes that talk to the repository share one stand-in: GCRepository reads its settings once per process.
	/// </summary>
	[CollectionDefinition("Repository")]
	public class RepositoryCollection : ICollectionFixture<RepositoryServerFixture>
	{
	}

	/// <summary>
	/// Test helper: points the client's settings (HKLM\Software\CALTEVO\GarnoNo ServerName, Port) at a repository server
	/// stand-in started on this machine on a free port, in a fresh warehouse folder; restores the settings at the end.
	/// </summary>
	public class RepositoryServerFixture : IDisposable
	{
		public const string GarnoNoKey = @"Software\CALTEVO\GarnoNo";
		public string Folder = Path.Combine(Path.GetTempPath(), "pvsrv_" + Guid.NewGuid().ToString("N"));
		public int Port = FreePort();
		public ServerProcess Server;
		private ArrayList m_restore = new ArrayList();

		public RepositoryServerFixture()
		{
			Directory.CreateDirectory(Path.Combine(Folder, "warehouse"));
			SetValue(GarnoNoKey, "ServerName", "localhost");
			SetValue(GarnoNoKey, "Port", Port);
			Server = new ServerProcess("RepHostGUI.exe", "", Folder);
			Assert.True(Server.WaitForLine("/CALTEVORepository", 30000));
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Any, 0);
			listener.Start();
			int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return nPort;
		}

		/// <summary>
		/// Sets (or with null deletes) a value under HKLM, keeping what was there first (or which keys were missing) for the end.
		/// </summary>
		public void SetValue(string strKey, string strName, object value)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(strKey, true);
			if (key == null)
			{
				string strMissing = strKey;
				while (strMissing.Contains("\\") && Registry.LocalMachine.OpenSubKey(strMissing.Substring(0, strMissing.LastIndexOf('\\'))) == null)
				{
					strMissing = strMissing.Substring(0, strMissing.LastIndexOf('\\'));
				}
				m_restore.Add(new object[] { strMissing, null, null });
				key = Registry.LocalMachine.CreateSubKey(strKey);
			}
			m_restore.Add(new object[] { strKey, strName, key.GetValue(strName) });
			if (value == null)
			{
				key.DeleteValue(strName, false);
			}
			else
			{
				key.SetValue(strName, value);
			}
			key.Close();
		}

		public void Dispose()
		{
			Server.Dispose();
			for (int i = m_restore.Count - 1; i >= 0; i--)
			{
				object[] entry = (object[])m_restore[i];
				if (entry[1] == null)
				{
					Registry.LocalMachine.DeleteSubKeyTree((string)entry[0], false);
					continue;
				}
				RegistryKey key = Registry.LocalMachine.OpenSubKey((string)entry[0], true);
				if (entry[2] == null)
				{
					key.DeleteValue((string)entry[1], false);
				}
				else
				{
					key.SetValue((string)entry[1], entry[2]);
				}
				key.Close();
			}
			Directory.Delete(Folder, true);
		}
	}
}
