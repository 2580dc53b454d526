using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;
using CALTEVO.Repository.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Strings = CALTEVO.Repository.Client.Strings;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the repository client run through its own code against the repository server stand-in
	/// (stubs/RepositoryServer, its data file RepositoryServer.xml) started on this machine.
	/// </summary>
	[Collection("Repository")]
	public class RepositoryClientTests
	{
		private static readonly Guid ShellComponent = new Guid("{6A1C2F70-1D2B-4C3E-9F10-2B3C4D5E6F70}");
		private RepositoryServerFixture m_server;
		private IGCUtility m_util;
		private IGCCredentials m_creds;

		public RepositoryClientTests(RepositoryServerFixture server)
		{
			m_server = server;
			m_util = GCRepository.GetIGCUtility();
			m_creds = m_util.EstablishCredentials("analyst", System.Environment.MachineName);
		}

		private IGCEntity Entity(int nLayerID, int nEntityID)
		{
			return m_util.OpenProject(1).FindEntityByID(nLayerID, nEntityID);
		}

		private IGCChecklistStep Step(int nEntityID, string strKey)
		{
			return Entity(2, nEntityID).GetChecklistForEnvID(1).Steps.FindByKey(strKey);
		}

		private IGCQueue Queue(params int[] nEntityIDs)
		{
			IGCQueue queue = m_util.CreateQueue(GCQueueType.NAMED, 0, false, false);
			queue.ProjectID = 1;
			foreach (int nEntityID in nEntityIDs)
			{
				queue.Items.Add(new GCQueueItem(Entity(2, nEntityID)));
			}
			return queue;
		}

		[Fact]
		public void K1_Repository_ConnectsAndFetchesCollections()
		{
			Assert.True(m_creds.Valid);
			Assert.False(m_util.EstablishCredentials("nobody", System.Environment.MachineName).Valid);
			IGCEntityTypesCollection types = GCRepository.GetIGCEntityTypesCollection(m_creds);
			Assert.Equal(3, types.FindByName("Non-Graphic Data", "Processing Status").ID);
			Assert.Equal(2, EnumerableToList(types.FindByClassName("Non-Graphic Data")).Count);
			Assert.Equal(2, GCRepository.GetIGCLayerTypesCollection(m_creds).FindByName("SOURCE", "LIDAR").ID);
			IGCCommandDefinition tile = GCRepository.GetIGCCommandDefinitionsCollection(m_creds).FindByCommandTag("TILE");
			Assert.Same(tile.ComponentDefinition, GCRepository.GetIGCComponentDefinitionsCollection(m_creds).FindByComponentID(ShellComponent));
			IGCCoordinateSystem cs = GCRepository.GetIGCCoordinateSystemsCollection(m_creds).FindByID(1);
			Assert.StartsWith("PROJCS[\"NAD_1983_UTM_Zone_15N\"", Encoding.ASCII.GetString(cs.HorizontalCoordinateSystem.Data));
			Assert.Equal("NAVD88", cs.VerticalCoordinateSystem.Name);
			IGCMenu root = (IGCMenu)EnumerableToList(GCRepository.GetIGCMenuDefinitionsCollection(m_creds))[0];
			Assert.Equal("Processing", ((IGCMenu)EnumerableToList(root.SubItems)[0]).DisplayText);
			IGCEntity tile11 = Entity(2, 11);
			Assert.Equal(4, ((IGCPolygon)tile11.Graphic).Points.Count);
			Assert.Equal(3, tile11.ExtendedInfo["StripNumber"]);
			Assert.True(m_util.GetUniqueIDKey() < m_util.GetUniqueIDKey());
		}

		[Fact]
		public void K1_Repository_ReportsAMissingServer()
		{
			string strNoServerFolder = Path.Combine(m_server.Folder, "noserver");
			Directory.CreateDirectory(strNoServerFolder);
			m_server.SetValue(@"Software\CALTEVO\GarnoNo Server", "PathName", strNoServerFolder);
			m_server.SetValue(RepositoryServerFixture.GarnoNoKey, "Port", RepositoryServerFixture.FreePort());
			m_server.SetValue(RepositoryServerFixture.GarnoNoKey, "ServerName", "LOCALHOST");
			Assert.Equal(Strings.GetString("ERR_NoRepositoryContact"), ConnectInNewDomain());
			m_server.SetValue(RepositoryServerFixture.GarnoNoKey, "ServerName", "localhost");
			string strGeneral = Strings.GetString("ERR_NoRepositoryContactGeneral");
			Assert.StartsWith(strGeneral.Substring(0, strGeneral.IndexOf("{1}")).Replace("{0}", "localhost"), ConnectInNewDomain());
			m_server.SetValue(RepositoryServerFixture.GarnoNoKey, "Port", m_server.Port);
		}

		[Fact]
		public void K2_LicenseBroker_IsRefusedWithItsMessages()
		{
			GCClientLicenseBroker broker = new GCClientLicenseBroker(m_creds, m_util);
			string strMessage;
			Assert.False(broker.CheckoutLicense(ShellComponent, out strMessage));
			Assert.Contains("grants no licenses", strMessage);
			Assert.Equal(0, broker.CheckedOutLicenseCount);
			Assert.False(broker.CheckoutLicense(Guid.NewGuid(), out strMessage));
			Assert.Equal(Strings.GetString("ERR_NoComponent"), strMessage);
			Assert.False(broker.CheckoutLicense(new Guid("{0B7E3A41-5C6D-4E8F-A012-3456789ABCDE}"), out strMessage));
			Assert.Equal(Strings.GetString("ERR_NoLicensesDefined"), strMessage);

			GCChecklistChanger changer = new GCChecklistChanger(m_creds);
			changer.ClientLicenseBroker = broker;
			Assert.Contains("grants no licenses", Assert.Throws<GCRepositoryException>(() => changer.ValidateCommand("TILE", false)).Message);
			Assert.Equal(Strings.GetString("ERR_NoPermissionsCommand"), Assert.Throws<GCRepositoryException>(() => changer.ValidateCommand("REVIEW", false)).Message);
			broker.Dispose();
		}

		[Fact]
		public void K3_CacheManager_CreatesSynchronizesAndAbandonsCaches()
		{
			string strOriginal = Path.Combine(m_server.Folder, "warehouse", "tile_021.las");
			File.WriteAllText(strOriginal, "original");
			File.WriteAllText(Path.Combine(m_server.Folder, "warehouse", "tile_022.las"), "linked");
			string strCacheFolder = Path.Combine(m_server.Folder, "CacheA");
			string strCache = Path.Combine(strCacheFolder, "1", "2", "tile_021.las");
			IGCEntity entity = Entity(2, 21);
			IGCPhysicalFileLocationsCollection locations = entity.PhysicalFiles[0].Locations;
			ArrayList entities = new ArrayList(new object[] { entity });
			GCCacheManager cache = new GCCacheManager(m_util, m_creds, m_util.GetUniqueIDKey(), 1, m_util.OpenProject(1));
			cache.CacheFolder = strCacheFolder;
			cache.LinkedFiles = true;

			cache.Action = GCCacheAction.Create;
			Assert.False(cache.Process(entities));
			Assert.Equal("original", File.ReadAllText(strCache));
			Assert.Equal("linked", File.ReadAllText(Path.Combine(strCacheFolder, "1", "2", "tile_022.las")));
			IGCChecklistStep step = Step(21, "COPY_WS_DATA");
			Assert.Equal(GCChecklistStatus.COMPLETE, step.Status);
			Assert.Contains("Created cache '" + strCache + "'", step.History[step.History.Count - 1].SystemMessages);

			File.WriteAllText(strCache, "edited");
			Assert.True(locations.MarkAsValid(strCache, true));
			cache.Action = GCCacheAction.SynchronizeAndRemove;
			Assert.False(cache.Process(entities));
			Assert.Equal("edited", File.ReadAllText(strOriginal));
			Assert.False(File.Exists(strCache));
			Assert.Single(EnumerableToList(locations));

			cache.Action = GCCacheAction.Create;
			cache.Process(entities);
			File.Delete(strCache);
			locations.MarkAsValid(strCache, true);
			cache.Action = GCCacheAction.Synchronize;
			Assert.True(cache.Process(entities));
			Assert.Equal(GCChecklistStatus.EXCEPTION, step.Status);
			Assert.Equal("edited", File.ReadAllText(strOriginal));

			cache.Action = GCCacheAction.Abandon;
			Assert.False(cache.Process(entities));
			IGCPhysicalFileLocation original = (IGCPhysicalFileLocation)Assert.Single(EnumerableToList(locations));
			Assert.True(original.Original && original.Valid);
			cache.Dispose();
		}

		[Fact]
		public void K4_ChecklistChanger_ChangesStepsInOrderWithUndoAndPermissions()
		{
			IGCChecklist checklist = Entity(2, 11).GetChecklistForEnvID(1);
			GCChecklistChanger changer = new GCChecklistChanger(m_creds);
			changer.Checklist = checklist;
			changer.Step = checklist.Steps.FindByKey("DELIVER");
			Assert.False(changer.StepModifiable);
			Assert.Throws<GCRepositoryException>(() => changer.ChangeStatus(GCChecklistStatus.GCCL_COMPLETE, "", ""));
			changer.Step = checklist.Steps.FindByKey("TILE");
			changer.ChangeStatus(GCChecklistStatus.GCCL_IN_PROGRESS, "tiling", "");
			changer.ChangeStatus(GCChecklistStatus.GCCL_COMPLETE, "tiled", "");
			Assert.Equal(GCChecklistStatus.COMPLETE, checklist.Steps.FindByKey("TILE").Status);
			Assert.Equal("tiled", checklist.Steps.FindByKey("TILE").History[1].Notes);

			changer.Step = checklist.Steps.FindByKey("DELIVER");
			Assert.False(changer.CanSetToComplete);
			GCChecklistChanger supervisor = new GCChecklistChanger(m_util.EstablishCredentials("supervisor", System.Environment.MachineName));
			supervisor.Checklist = checklist;
			supervisor.Step = checklist.Steps.FindByKey("DELIVER");
			Assert.True(supervisor.CanSetToComplete);

			changer.Step = checklist.Steps.FindByKey("IMPORT");
			Assert.True(changer.RequiresUndo);
			changer.ChangeStatus(GCChecklistStatus.GCCL_NOT_STARTED, "reimport", "");
			Assert.Equal(GCChecklistStatus.NOT_STARTED, checklist.Steps.FindByKey("TILE").Status);

			// the optional QC skipped before a complete DELIVER: ARCHIVE, the step after it, can be completed
			checklist = Entity(2, 16).GetChecklistForEnvID(1);
			changer.Checklist = checklist;
			changer.Step = checklist.Steps.FindByKey("ARCHIVE");
			changer.ChangeStatus(GCChecklistStatus.GCCL_COMPLETE, "archived", "");
			Assert.Equal(GCChecklistStatus.COMPLETE, checklist.Steps.FindByKey("ARCHIVE").Status);
		}

		[Fact]
		public void K4_ChecklistChanger_ExceptionTakesNoLockOfSuspend()
		{
			IGCEntity entity = Entity(2, 15);
			GCChecklistChanger changer = new GCChecklistChanger(m_creds);
			changer.Checklist = entity.GetChecklistForEnvID(1);
			changer.Step = Step(15, "TILE");
			GCEntityLockAction action;
			changer.ChangeStatus(GCChecklistStatus.GCCL_EXCEPTION, "", "", false, out action, 1, new string[0], GCDefinitions.GCNoDateTime, false, 0);
			Assert.Equal(GCEntityLockAction.NONE, action);
			changer.ChangeStatus(GCChecklistStatus.GCCL_SUSPENDED, "", "", false, out action, 1, new string[0], GCDefinitions.GCNoDateTime, false, 0);
			Assert.Equal(GCEntityLockAction.WRITE_LOCK, action);
			bool bLocked;
			int[] nKeys;
			IGCCredentials[] holders;
			string[] strReasons;
			entity.GetStatusValue(GCStatusValues.WRITE_LOCK, out bLocked, out nKeys, out holders, out strReasons);
			Assert.Equal("analyst", holders[0].UserName);
		}

		[Fact]
		public void K5_MenuBuilder_BuildsMenusAndToolbarFromDefinitions()
		{
			IGCMenu root = (IGCMenu)EnumerableToList(GCRepository.GetIGCMenuDefinitionsCollection(m_creds))[0];
			GCMenuBuilder builder = new GCMenuBuilder(m_creds);
			ArrayList clicked = new ArrayList();

			Menu.MenuItemCollection menus = new MainMenu(new MenuItem[] { new MenuItem("File") }).MenuItems;   // the program's own menu
			builder.AppendMenu(ref menus, root, delegate(object sender, EventArgs e) { clicked.Add(((GCDotNetMenuItem)sender).CommandInfo.CommandTag); }, false);
			Assert.Equal("File|Processing", Texts(menus));
			Assert.Equal("Tile LAS|-|Run shell|Review", Texts(menus[1].MenuItems));
			Assert.Equal("Review tile", Texts(menus[1].MenuItems[3].MenuItems));
			menus[1].MenuItems[0].PerformClick();

			// the toolbar: menu tools are copies of root tools shared by key, a separator stands before the first of a group,
			// and a click raises the root tool's ToolClick
			using (Form form = new Form())
			{
				UltraToolbarsManager manager = new UltraToolbarsManager();
				manager.DockWithinContainer = form;
				manager.Toolbars.AddRange(new UltraToolbar[] { new UltraToolbar("Main") });
				ArrayList menuItems = new ArrayList();
				builder.AppendMenu(ref manager, "Main", root, delegate(object sender, ToolClickEventArgs e)
				{
					clicked.Add(((GCInfragisticMenuItem)menuItems[Convert.ToInt32(e.Tool.Key)]).CommandInfo.CommandTag);
				}, ref menuItems, false);
				ToolStripMenuItem processing = (ToolStripMenuItem)Assert.Single(form.MainMenuStrip.Items);
				Assert.Equal("Processing", processing.Text);
				Assert.Equal("Tile LAS||Run shell|Review", Texts(processing.DropDownItems));
				Assert.True(processing.DropDownItems[1] is ToolStripSeparator && processing.DropDownItems[1].Available);
				ToolStripMenuItem review = (ToolStripMenuItem)processing.DropDownItems[3];
				Assert.Equal("Review tile", Texts(review.DropDownItems));
				review.DropDownItems[0].PerformClick();
			}
			Assert.Equal(new object[] { "TILE", "REVIEW" }, clicked.ToArray());
		}

		[Fact]
		public void K6_GCRemote_RunsDispatchedSubTasksAndReportsTheirExit()
		{
			int nPort = RepositoryServerFixture.FreePort();
			using (ServerProcess gcRemote = new ServerProcess("GCRemote.exe", nPort.ToString(), m_server.Folder))
			{
				Assert.True(gcRemote.WaitForLine("/GCRemoteClientUtility", 30000));
				IGCComponentDefinitionsCollection components = GCRepository.GetIGCComponentDefinitionsCollection(m_creds);
				IGCCommandDefinitionsCollection commands = GCRepository.GetIGCCommandDefinitionsCollection(m_creds);
				IGCRemoteClientUtility agent = (IGCRemoteClientUtility)Activator.GetObject(typeof(IGCRemoteClientUtility), "tcp://localhost:" + nPort + "/GCRemoteClientUtility");
				agent.Utility = m_util;
				agent.Credentials = m_creds;
				agent.Components = components;
				agent.ConcurrentProcesses = 1;
				Assert.StartsWith(Strings.GetString("ERR_RemoteClientLicensing"), Assert.Throws<GCRepositoryException>(() => agent.CheckoutLicense(components.FindByComponentID(ShellComponent))).Message);

				agent.ExecuteSubTask("analyst", SubTask(commands.FindByCommandTag("SHELL"), "-c \"sleep 1; exit 7\"", 1));
				Assert.False(agent.Free);
				Assert.Equal(Strings.GetString("ERR_AlreadyExecutingMaximum"), Assert.Throws<GCRepositoryException>(() => agent.ExecuteSubTask("analyst", SubTask(commands.FindByCommandTag("SHELL"), "-c true", 2))).Message);
				Assert.True(m_server.Server.WaitForLine("task 5 sub-task 1 exit code 7", 30000));
				Assert.True(agent.Free);

				agent.ExecuteSubTask("analyst", SubTask(commands.FindByCommandTag("SURROGATE"), "", 3));
				Assert.True(m_server.Server.WaitForLine("task 5 sub-task 3 exit code 6000", 30000));
				Assert.True(agent.Free);
			}
		}

		private static GCRemoteSubTask SubTask(IGCCommandDefinition command, string strParameters, int nSubTaskID)
		{
			GCRemoteSubTask subTask = new GCRemoteSubTask();
			subTask.iGCCommand = command;
			subTask.strCommandParam = strParameters;
			subTask.nTaskID = 5;
			subTask.nSubTaskID = nSubTaskID;
			return subTask;
		}

		[Fact]
		public void K7_XCObjects_ProcessQueuedEntitiesAndReportTheirStatus()
		{
			IGCQueue queue = Queue(12, 13);
			XCGCObjects xc = new XCGCObjects(new XCCmdLineProcessor(new string[] { "-u", "analyst", "-p", "1", "-e", "1", "-q", queue.ID.ToString(), "-s", "2" }));
			Assert.True(xc.Initialize("K7", true, Guid.Empty, GCStatusValues.WRITE_LOCK));
			Assert.Equal(2, xc.EntitiesInQueue.Count);
			Assert.True(xc.SetLocks(GCStatusValues.WRITE_LOCK, true, true));
			xc.ChangeChecklist("TILE", GCChecklistStatus.GCCL_IN_PROGRESS, "tiling", true);
			Assert.Equal(GCChecklistStatus.IN_PROGRESS, Step(13, "TILE").Status);
			Assert.Equal("TILE", xc.ChecklistStep.Key);
			IGCEntity e1, e2;
			Assert.True(xc.GetEntityTypeMix(0, out e1, out e2));

			ProcessingEntity processing = new ProcessingEntity(xc.GetProjectLayer(), xc.iGCCreds, 2, "K7 run", "tiling");
			processing.UpdateStatus(1, "tile_012 tiled");
			processing.FinalStatus("done");
			IGCEntity status = null;
			foreach (IGCEntity e in m_util.OpenProject(1).Layers.FindByID(1).Entities.FindByType(3))
			{
				status = (e.Name == "K7 run") ? e : status;
			}
			IGCExtendedInfo info = status.ExtendedInfo;
			Assert.Equal("analyst", info["Username"]);
			Assert.Equal(1, info["CompleteCount"]);
			Assert.Equal("tile_012 tiled" + System.Environment.NewLine + "done", info["StatusMessage"]);
			GCTransitionState state = GCTransitionState.NONE;
			int nKey = 0;
			status.GetTransitionState(ref state, ref nKey);
			Assert.Equal(GCTransitionState.COMPLETE, state);

			Assert.True(xc.SetLocks(GCStatusValues.WRITE_LOCK, false, false));
			xc.Dispose();
			Assert.Null(m_util.GetQueue(queue.ID));
		}

		[Fact]
		public void K7_XCObjects_LicenseRefusalFailsTheStepAndReleasesTheEntities()
		{
			Entity(2, 14).SetStatusValue(GCStatusValues.WRITE_LOCK, true, 0, m_creds);
			IGCQueue queue = Queue(14);
			XCGCObjects xc = new XCGCObjects(new XCCmdLineProcessor(new string[] { "-u", "analyst", "-p", "1", "-e", "1", "-q", queue.ID.ToString(), "-s", "2" }));
			Assert.False(xc.Initialize("K7", true, ShellComponent, GCStatusValues.WRITE_LOCK));
			Assert.True(xc.LicenseCheckoutError);
			Assert.Contains("grants no licenses", xc.LicenseCheckoutErrorMessage);
			Assert.Equal(GCChecklistStatus.EXCEPTION, Step(14, "TILE").Status);
			bool bLocked;
			int[] nKeys;
			IGCCredentials[] holders;
			string[] strReasons;
			Entity(2, 14).GetStatusValue(GCStatusValues.WRITE_LOCK, out bLocked, out nKeys, out holders, out strReasons);
			Assert.False(bLocked);
			Assert.Null(m_util.GetQueue(queue.ID));
		}

		[Fact]
		public void K8_AnnotationData_KeptInExtendedInfo()
		{
			IGCEntity note = Entity(3, 31);
			Assert.True(AnnotationUtil.EntityIsAnnotation(note, m_creds));
			Assert.False(AnnotationUtil.EntityIsAnnotation(Entity(2, 11), m_creds));
			Assert.Equal(GarnoNoAnnotationType.UNDEFINED, GarnoNoAnnotationData.CreateFromAnnotationEntity(note).type);

			GarnoNoAnnotationData data = new GarnoNoAnnotationData(GarnoNoAnnotationType.GROUP);
			data.AddEntity(11, 2);
			data.AddEntity(Entity(2, 12));
			data.AddEntity(31, 3);
			data.AddToExtendedInfo(note, "Keep", true);
			GarnoNoAnnotationData read = GarnoNoAnnotationData.CreateFromAnnotationEntity(Entity(3, 31));
			Assert.Equal(GarnoNoAnnotationType.GROUP, read.type);
			Assert.Equal(2, read.LayerEntities.Count);
			Assert.Equal(new ArrayList(new object[] { 11, 12 }), read.AnnotationLayerEntitiesFromLayerID(2).entityIDs);
			Assert.Equal("Keep", note.ExtendedInfo["ResolutionAction"]);
			Assert.Equal(true, note.ExtendedInfo["PerformedLock"]);

			GarnoNoAnnotationData oneToOne = new GarnoNoAnnotationData(GarnoNoAnnotationType.ONE_TO_ONE);
			oneToOne.AddEntity(11, 2);
			oneToOne.AddEntity(12, 2);
			Assert.Equal(new ArrayList(new object[] { 11 }), ((AnnotationLayerEntities)Assert.Single(oneToOne.LayerEntities)).entityIDs);
		}

		[Fact]
		public void R5_MachineAssignment_MovesMachinesBetweenTheGridsAndReturnsTheAssigned()
		{
			frmMachineAssignment dlg = new frmMachineAssignment(GCRepository.GetIGCMachinesCollection(m_creds));
			dlg.Machines = new string[] { "localhost", "NODE3" };
			UltraGrid available = (UltraGrid)dlg.Controls["grdAvailableMachines"];
			UltraGrid assigned = (UltraGrid)dlg.Controls["grdAssignedMachines"];
			ArrayList seen = new ArrayList();
			Exception failure = null;
			dlg.Shown += delegate
			{
				try
				{
					seen.Add(Names(available) + " / " + Names(assigned));
					((Button)dlg.Controls["btnClear"]).PerformClick();
					seen.Add(Names(available) + " / " + Names(assigned));
					Select(available, "NODE2", "LOCALHOST");
					((Button)dlg.Controls["btnAdd"]).PerformClick();
					seen.Add(Names(available) + " / " + Names(assigned));
					Select(assigned, "LOCALHOST");
					((Button)dlg.Controls["btnRemove"]).PerformClick();
					seen.Add(Names(available) + " / " + Names(assigned));
					((Button)dlg.Controls["btnOK"]).PerformClick();
				}
				catch (Exception ex)
				{
					failure = ex;
					dlg.Close();
				}
			};
			DialogResult result = dlg.ShowDialog();

			Assert.Null(failure);
			Assert.Equal(new object[] { "NODE2 / LOCALHOST NODE3", "LOCALHOST NODE2 NODE3 / ", "NODE3 / LOCALHOST NODE2", "LOCALHOST NODE3 / NODE2" }, seen.ToArray());
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(new string[] { "NODE2" }, dlg.Machines);
			dlg.Dispose();
		}

		/// <summary>
		/// The machine names of a machine grid, in display order.
		/// </summary>
		private static string Names(UltraGrid grid)
		{
			ArrayList names = new ArrayList();
			foreach (UltraGridRow row in grid.Rows)
			{
				names.Add(row.Cells["Name"].Text);
			}
			return string.Join(" ", (string[])names.ToArray(typeof(string)));
		}

		private static void Select(UltraGrid grid, params string[] names)
		{
			foreach (UltraGridRow row in grid.Rows)
			{
				row.Selected = Array.IndexOf(names, row.Cells["Name"].Text) >= 0;
			}
		}

		private static string Texts(IEnumerable items)
		{
			ArrayList texts = new ArrayList();
			foreach (object item in items)
			{
				texts.Add(item is MenuItem ? ((MenuItem)item).Text : ((ToolStripItem)item).Text);
			}
			return string.Join("|", (string[])texts.ToArray(typeof(string)));
		}

		/// <summary>
		/// Connects in a fresh application domain (GCRepository reads its settings once per domain); gives the error message.
		/// </summary>
		private static string ConnectInNewDomain()
		{
			AppDomain domain = AppDomain.CreateDomain("K1", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				domain.DoCallBack(Connect);
				return (string)domain.GetData("message");
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		private static void Connect()
		{
			try
			{
				GCRepository.GetIGCUtility().Dispose();
				AppDomain.CurrentDomain.SetData("message", "connected");
			}
			catch (GCRepositoryException e)
			{
				AppDomain.CurrentDomain.SetData("message", e.Message);
			}
		}

		private static ArrayList EnumerableToList(IEnumerable items)
		{
			ArrayList list = new ArrayList();
			foreach (object item in items)
			{
				list.Add(item);
			}
			return list;
		}
	}
}
