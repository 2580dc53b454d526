using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;
using CALTEVO.Repository.Shared;
using Microsoft.Win32;
using QuaneRex;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Network shares (NetworkShare) and the repository's shared classes (file utility, client event handler and
	/// its window, client executor) run through their own code, against the repository server stand-in where they use it.
	/// </summary>
	[Collection("Repository")]
	public class SharedTests
	{
		private RepositoryServerFixture m_server;
		private IGCUtility m_util;

		public SharedTests(RepositoryServerFixture server)
		{
			m_server = server;
			m_util = GCRepository.GetIGCUtility();
		}

		/// <summary>
		/// A folder of the test warehouse shared as "lidar" (the LanmanServer share setting, as Windows keeps it).
		/// </summary>
		private string Share()
		{
			string strShare = Path.Combine(m_server.Folder, "share");
			m_server.SetValue(@"SYSTEM\CurrentControlSet\Services\LanmanServer\Shares", "lidar", new string[] { "Path=" + strShare, "Type=0" });
			return strShare;
		}

		private string WriteFile(string strPath, string strText)
		{
			strPath = Path.Combine(m_server.Folder, strPath);
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			File.WriteAllText(strPath, strText);
			return strPath;
		}

		private IGCEntity Entity(int nEntityID)
		{
			return m_util.OpenProject(6).FindEntityByID(61, nEntityID);
		}

		[Fact]
		public void G7_NetworkShare_LinksThroughTheRepositoryCreatesFoldersAndMeasuresFreeSpace()
		{
			string strShare = Share();
			string strUNC = @"\\" + System.Environment.MachineName + @"\lidar\";
			NetworkShare.CreateSubDirectories(Path.Combine(strShare, "2009", "tiles"));
			string strSource = WriteFile("share/2009/tiles/tile.las", "v1");
			Assert.True(NetworkShare.CreateHardLink(m_util, strUNC + "link.las", strUNC + @"2009\tiles\tile.las"));
			File.AppendAllText(strSource, "+");
			Assert.Equal("v1+", File.ReadAllText(Path.Combine(strShare, "link.las")));
			Assert.InRange(NetworkShare.GetFreeDiskSpace(strShare) - new DriveInfo(strShare).TotalFreeSpace, -(1L << 26), 1L << 26);
		}

		[Fact]
		public void G7_NetworkShare_MapsUNCPathsOfSharesToLocalPaths()
		{
			string strShare = Share();
			Assert.Equal(Path.Combine(strShare, "2009", "tile.las"), NetworkShare.GetLocalPath(@"\\host\LIDAR\2009\tile.las"));
			Assert.Equal(@"\\host\other\tile.las", NetworkShare.GetLocalPath(@"\\host\other\tile.las"));
			Assert.Equal(strShare, NetworkShare.GetLocalPath(@"\\host\lidar"));   // the share itself
			Assert.Equal("/data/tile.las", NetworkShare.GetLocalPath("/data/tile.las"));
			Assert.Equal("fileserver", NetworkShare.GetMachineNameFromUNCPath(@"\\FileServer\lidar\tile.las"));
			Assert.Equal("", NetworkShare.GetMachineNameFromUNCPath("/data/tile.las"));
		}

		[Fact]
		public void R2_FileUtility_RefreshesTheStaleLocalCacheFromTheWarehouse()
		{
			WriteFile("warehouse/tile_611.las", "new");
			string strCache = WriteFile("cache/tile_611.las", "old");
			string strMessage, strError;
			Assert.Equal(strCache, GCFileUtility.GetBestFileForEntity(Entity(611), GCPhysicalFileType.LAS, out strMessage, out strError));
			Assert.Equal("new", File.ReadAllText(strCache));
			Assert.StartsWith("Updated cache file", strMessage);
			Assert.Equal(strCache, GCFileUtility.GetBestFileForEntity(Entity(611), GCPhysicalFileType.LAS, out strMessage, out strError));
			Assert.Equal("", strMessage + strError);
		}

		[Fact]
		public void R2_FileUtility_UpdatesTheWarehouseFromAnotherCacheAndReportsAMissingFile()
		{
			WriteFile("render01/tile_612.las", "edited");
			string strWarehouse = WriteFile("warehouse/tile_612.las", "old");
			WriteFile("warehouse/tile_612b.las", "b");
			string strCache = WriteFile("cache/tile_612b.las", "b");
			string[] strFiles;
			string strMessage, strError;
			GCFileUtility.GetBestFilesForEntity(Entity(612), GCPhysicalFileType.LAS, out strFiles, out strMessage, out strError);
			Assert.Equal(new string[] { strWarehouse, strCache }, strFiles);
			Assert.Equal("edited", File.ReadAllText(strWarehouse));
			Assert.StartsWith("Updated warehouse file", strMessage);
			Assert.Equal("", GCFileUtility.GetBestFileForEntity(Entity(613), GCPhysicalFileType.LAS, out strMessage, out strError));
			Assert.EndsWith("File does not exist." + System.Environment.NewLine, strError);
		}

		[Fact]
		public void R3_ClientEventHandler_ShowsRepositoryEventsInItsWindow()
		{
			m_server.SetValue(RepositoryServerFixture.GarnoNoKey, "EventDiagnostics", 1);
			GCClientEventHandler handler = new GCClientEventHandler("R3");
			ClientEventDiagnoticsForm window = (ClientEventDiagnoticsForm)Application.OpenForms["ClientEventDiagnoticsForm"];
			IGCRepositoryEventArgs received = null;
			handler.ClientEventCallback = delegate(IGCRepositoryEventArgs e) { received = e; };
			IGCEventRegistrar registrar = m_util.CreateEventRegistrar(m_util.GetUniqueIDKey());
			RepositoryEventHandlerDelegate handle = handler.RepositoryClientEventHandler;
			registrar.RepositoryEvent += handle;
			IGCQueue queue = m_util.CreateQueue(GCQueueType.NAMED, 0, false, false);
			queue.ProjectID = 1;
			queue.Items.Add(new GCQueueItem(m_util.OpenProject(1).FindEntityByID(2, 11)));
			queue.Items.Add(new GCQueueItem(m_util.OpenProject(1).FindEntityByID(2, 12)));
			queue.FireChangeNotificationForEntities(GCEntityChangeFlags.CHECKLIST, 0, 0);
			Action awaitEvent = delegate
			{
				for (DateTime end = DateTime.Now.AddSeconds(20); received == null && DateTime.Now < end; Thread.Sleep(20))
				{
					Application.DoEvents();
				}
			};
			awaitEvent();
			Assert.Equal(new int[] { 11, 12 }, received.EntityIDs);
			received = null;
			new ProcessingEntity(m_util.OpenProject(1).Layers.FindByID(1), m_util.EstablishCredentials("analyst", System.Environment.MachineName), 1, "R3 run", "");
			awaitEvent();
			Assert.Equal(new object[] { GCEvent.eGCDBLayerPropertyChanged, 1, 1 }, new object[] { received.Event, received.ProjectID, received.LayerID });
			Assert.Equal("1", window.ctrlEvents.Items[1].SubItems[2].Text);
			registrar.RepositoryEvent -= handle;
			m_util.DeleteQueue(queue.ID);
			ListViewItem row = window.ctrlEvents.Items[0];
			Assert.Equal("1 2 2 (11,12,) CHECKLIST,1", row.SubItems[1].Text + " " + row.SubItems[2].Text + " " + row.SubItems[3].Text + " " + row.SubItems[9].Text);
			window.Close();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\CALTEVO\GarnoNo", true))
			{
				key.DeleteValue(window.STARTUP_X, false);
				key.DeleteValue(window.STARTUP_Y, false);
			}
		}

		[Fact]
		public void R4_ClientExecutor_LaunchesTheProductProgramOfItsSetting()
		{
			string strProgram = WriteFile("client/Tool.sh", "#!/bin/sh\necho \"$@\" > \"$0.args\"\nexit 3\n");
			Process.Start("chmod", "+x " + strProgram).WaitForExit();
			m_server.SetValue(@"Software\CALTEVO\GarnoNo Client", "PathName", Path.GetDirectoryName(strProgram));
			GCServerExecutorEvents events = new GCServerExecutorEvents();
			ManualResetEvent exited = new ManualResetEvent(false);
			events.Exited += delegate { exited.Set(); };
			Process process = new GCClientExecutor().Execute(@"[CALTEVO\GarnoNo Client]Tool.sh", "-q 7");
			process.EnableRaisingEvents = true;
			process.Exited += events.ChildExited;
			Assert.True(exited.WaitOne(10000));
			Assert.Equal(3, process.ExitCode);
			Assert.Equal("-q 7\n", File.ReadAllText(strProgram + ".args"));
		}

		[Fact]
		public void R4_ClientExecutor_ReportsAMissingProductOrProgram()
		{
			GCClientExecutor executor = new GCClientExecutor();
			Assert.Equal("/bin/true", executor.DetermineFullEXEPath("/bin/true"));
			Assert.Contains("\"CALTEVO - Nothing\" is not installed", Assert.Throws<GCRepositoryException>(() => executor.DetermineFullEXEPath(@"[CALTEVO\Nothing]x.exe")).Message);
			m_server.SetValue(@"Software\CALTEVO\GarnoNo Client", "PathName", m_server.Folder);
			Assert.Contains("could not be found", Assert.Throws<GCRepositoryException>(() => executor.DetermineFullEXEPath(@"[CALTEVO\GarnoNo Client]GCSurrogate.exe")).Message);
		}
	}
}
