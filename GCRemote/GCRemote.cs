// Start of GCRemote (absent from the code): registers GCRemoteClientUtility over .NET Remoting and keeps serving it.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace CALTEVO.Repository.Client
{
	/// <summary>
	/// GCRemote [port]: serves GCRemoteClientUtility at tcp://host:port/GCRemoteClientUtility (port 8001 unless given).
	/// </summary>
	public class GCRemote
	{
		public static void Main(string[] args)
		{
			int nPort = (args.Length > 0) ? Convert.ToInt32(args[0]) : 8001;
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			IDictionary properties = new Hashtable();
			properties["port"] = nPort;
			ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider), false);
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(GCRemoteClientUtility), "GCRemoteClientUtility", WellKnownObjectMode.Singleton);
			Console.WriteLine("GCRemote at tcp://{0}:{1}/GCRemoteClientUtility", System.Net.Dns.GetHostName(), nPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
