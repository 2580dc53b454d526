// Repository server stand-in (stubs/RepositoryServer): the program, in place of the repository server RepHostGUI.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Microsoft.Win32;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Loads the data file (argument, else RepositoryServer.xml beside the program) and serves IGCRemoteUtility at
	/// tcp://host:port/CALTEVORepository, the port being the client's setting HKLM\Software\CALTEVO\GarnoNo\Port (default 8000).
	/// </summary>
	public class RepositoryServer
	{
		public static void Main(string[] args)
		{
			int nPort = 8000;
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\CALTEVO\GarnoNo");
			if (key != null)
			{
				nPort = (int)key.GetValue("Port", 8000);
				key.Close();
			}
			new RepositoryData((args.Length > 0) ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RepositoryServer.xml"));

			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			IDictionary properties = new Hashtable();
			properties["port"] = nPort;
			ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider), false);
			RemotingServices.Marshal(new RemoteUtility(), "CALTEVORepository");
			Console.WriteLine("Repository server stand-in at tcp://{0}:{1}/CALTEVORepository", Dns.GetHostName(), nPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
