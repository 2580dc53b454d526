using System;
using System.Collections;
using System.IO;
using CALTEVO.iDEMSLib;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Jobs of the iDEMS library that keep their data in the repository, run against the repository server stand-in
	/// (project 4 of RepositoryServer.xml).
	/// </summary>
	[Collection("Repository")]
	public class iDEMSRepositoryTests
	{
		private RepositoryServerFixture m_server;
		private IGCUtility m_util;
		private IGCCredentials m_creds;

		public iDEMSRepositoryTests(RepositoryServerFixture server)
		{
			m_server = server;
			m_util = CALTEVO.Repository.Client.GCRepository.GetIGCUtility();
			m_creds = m_util.EstablishCredentials("analyst", System.Environment.MachineName);
		}

		private IGCEntity Entity(int nLayerID, int nEntityID)
		{
			return m_util.OpenProject(4).FindEntityByID(nLayerID, nEntityID);
		}

		private bool Locked(IGCEntity entity, out string strHolder)
		{
			bool bLocked;
			int[] nKeys;
			IGCCredentials[] holders;
			string[] strReasons;
			entity.GetStatusValue(GCStatusValues.WRITE_LOCK, out bLocked, out nKeys, out holders, out strReasons);
			strHolder = bLocked ? holders[0].UserName : null;
			return bLocked;
		}

		[Fact]
		public void D1_MacroCatalogs_SavedLoadedAndDeletedAsRepositoryParameters()
		{
			string strApp = MacroCatalogList.MacroCatalogsAppName;
			string strMacroFile = Path.Combine(m_server.Folder, "classify.ba");
			File.WriteAllText(strMacroFile, "MACRO classify");
			MacroCatalog catalog = new MacroCatalog();
			catalog.Name = "Ground";
			Macro blob = new Macro();
			blob.Name = "classify";
			blob.Storage = eMacroStorage.RepositoryBlob;
			blob.Filepath = strMacroFile;
			blob.Overedge = 12.5;
			blob.PreMacroKeyin = "fit view";
			Macro file = new Macro();
			file.Name = "smooth";
			file.Filepath = "/macros/smooth.ba";
			file.SavePoints = false;
			file.UseProcessedNeighbors = true;
			catalog.AddMacro(blob);
			catalog.AddMacro(file);
			catalog.SaveToRepository(m_util, strApp, false);
			MacroCatalogList list = new MacroCatalogList();
			list.LoadListFromRepository(m_util);
			list.CatalogNames.Add("Ground");
			list.SaveListToRepository(m_util, true);

			list = new MacroCatalogList();
			list.LoadListFromRepository(m_util);
			Assert.Equal(new ArrayList(new object[] { "Ground" }), list.CatalogNames);
			MacroCatalog read = new MacroCatalog();
			read.LoadMacrosFromRepository(m_util, strApp, "Ground");
			Assert.Equal(2, read.Macros.Count);
			Macro macro = read["classify"];
			Assert.Equal(new object[] { eMacroStorage.RepositoryBlob, 12.5, "fit view", "", true }, new object[] { macro.Storage, macro.Overedge, macro.PreMacroKeyin, macro.PostMacroKeyin, macro.SavePoints });
			string strOut = Path.Combine(m_server.Folder, "classify_out.ba");
			Assert.True(macro.SaveToFile(strOut));
			Assert.Equal("MACRO classify", File.ReadAllText(strOut));
			macro = read["smooth"];
			Assert.Equal(new object[] { eMacroStorage.File, "/macros/smooth.ba", false, true }, new object[] { macro.Storage, macro.Filepath, macro.SavePoints, macro.UseProcessedNeighbors });
			Assert.False(macro.SaveToFile(strOut));

			read.DeleteFromRepository(m_util, strApp, true);
			read.LoadMacrosFromRepository(m_util, strApp, "Ground");
			Assert.Empty(read.Macros);
			Assert.Null(m_util.GetParameterValue(strApp, "Ground::classify.mac", null));
		}

		[Fact]
		public void D5_SourceIDMap_MadeFromTheLidarSourcesOfTheProject()
		{
			SourceIDMap map = new SourceIDMap(4);
			Assert.True(map.UpdateFromSources(false));
			ArrayList ids = new ArrayList(map.htMap.Keys);
			ids.Sort();
			Assert.Equal(new ArrayList(new object[] { 0, 7, 9 }), ids);
			Assert.NotEqual(map.GetRowFromID(7).color, map.GetRowFromID(9).color);
			map.GetRowFromID(9).priority = 5;
			Assert.True(map.SaveToRepository(SourceIDMap.DefaultName));
			map.Dispose();

			SourceIDMap read = new SourceIDMap(4);
			Assert.True(read.LoadFromRepository(SourceIDMap.DefaultName));
			Assert.Equal(5, read.GetRowFromID(9).priority);
			Assert.Null(read.GetRowFromID(8));
			read.Dispose();
			Assert.False(new SourceIDMap(1).LoadFromRepository(SourceIDMap.DefaultName));
			Assert.False(new SourceIDMap().UpdateFromSources(false));
		}

		[Fact]
		public void D5_LasIdSetAndGroundProductInfo_KeptInTheirEntities()
		{
			IGCProject project = m_util.OpenProject(4);
			using (LasIdSet set = new LasIdSet(project, m_util, m_creds))
			{
				LasIdSetRow row = new LasIdSetRow();
				row.ID = 1;
				row.EntityID = 421;
				row.type = LASFileType.Source;
				set.m_ht[1] = row;
				set.Write();
			}
			IGCEntity setEntity = (IGCEntity)project.Layers.FindByID(41).Entities.FindByType(4)[0];
			string strHolder;
			Assert.False(Locked(setEntity, out strHolder));
			setEntity.SetStatusValue(GCStatusValues.WRITE_LOCK, true, 0, m_util.EstablishCredentials("supervisor", System.Environment.MachineName));
			using (LasIdSet set = new LasIdSet(project, m_util, m_creds))
			{
				Assert.Equal(421, ((LasIdSetRow)set.m_ht[1]).EntityID);
				Assert.True(Locked(setEntity, out strHolder));
				Assert.Equal("analyst", strHolder);
			}
			Assert.Single(project.Layers.FindByID(41).Entities.FindByType(4));

			GrndProductEntityExtendedInfo info = new GrndProductEntityExtendedInfo();
			info.ClassInfo = new ClassInfo(PointTypes.notWithheld, 1u << 2);
			info.AllSourceIDs = false;
			info.SourceIDs = new int[] { 7, 9 };
			info.WorkingSegmentLayer = 42;
			info.ReturnTypes = ReturnType.Last;
			info.AdditionalReturns = ReturnNums.R1 | ReturnNums.RL;
			info.PreWriteExtendedInfo();
			info.WriteExtendedInfo(Entity(41, 411), false, true);
			GrndProductEntityExtendedInfo read = new GrndProductEntityExtendedInfo();
			Assert.True(read.ReadExtendedInfo(Entity(41, 411)));
			Assert.Equal(new object[] { PointTypes.notWithheld, 1u << 2, false, 42, ReturnType.Last, ReturnNums.R1 | ReturnNums.RL },
				new object[] { read.ClassInfo.PointTypeFilter, read.ClassInfo.ClassBits, read.AllSourceIDs, read.WorkingSegmentLayer, read.ReturnTypes, read.AdditionalReturns });
			Assert.Equal(new int[] { 7, 9 }, read.SourceIDs);
			Assert.False(read.AllClasses);
		}

		[Fact]
		public void D6_License_RefusedFailsTheStepReleasesTheLocksAndDeletesTheQueue()
		{
			IGCEntity entity = Entity(42, 424);
			entity.SetStatusValue(GCStatusValues.WRITE_LOCK, true, 0, m_creds);
			IGCQueue queue = m_util.CreateQueue(GCQueueType.NAMED, 0, false, false);
			queue.ProjectID = 4;
			queue.Items.Add(new GCQueueItem(entity));
			string strErr;
			Assert.Null(License.getLicense(m_util, m_creds, new Guid("{6A1C2F70-1D2B-4C3E-9F10-2B3C4D5E6F70}"), 4, 0, 1, queue.ID, GCStatusValues.WRITE_LOCK, 2, out strErr));
			Assert.Contains("grants no licenses", strErr);
			IGCChecklistStep step = entity.GetChecklistForEnvID(1).Steps.FindByKey("TILE");
			Assert.Equal(GCChecklistStatus.CHECKLIST_REFRESHED, step.Status);
			Assert.Contains("Could not get license. " + strErr, step.History[step.History.Count - 1].SystemMessages);
			string strHolder;
			Assert.False(Locked(entity, out strHolder));
			Assert.Null(m_util.GetQueue(queue.ID));
		}

		[Fact]
		public void D6_License_RefusedDeletesTheParentsLocalQueueItUsed()
		{
			IGCQueue queue = m_util.CreateQueue(GCQueueType.GCQUEUE_TYPE_LOCAL, 4077, false, false);
			queue.Items.Add(new GCQueueItem(Entity(42, 423)));
			string strErr;
			Assert.Null(License.getLicense(m_util, m_creds, new Guid("{6A1C2F70-1D2B-4C3E-9F10-2B3C4D5E6F70}"), 4, 4077, 1, 0, GCStatusValues.WRITE_LOCK, 2, out strErr));
			Assert.Equal(GCChecklistStatus.CHECKLIST_REFRESHED, Entity(42, 423).GetChecklistForEnvID(1).Steps.FindByKey("TILE").Status);
			Assert.Null(m_util.GetQueue(queue.ID));
		}
	}
}
