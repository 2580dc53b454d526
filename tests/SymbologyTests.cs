using System;
using System.Collections.Generic;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Client;
using CALTEVO.Repository.Shared;
using Xunit;

namespace CALTEVO.Tests
{
	/// <summary>
	/// The map client's view of a repository layer (GCLayerSurrogate, GCEntitySurrogate, GCSymbology) over project 7 of
	/// the repository server stand-in, with its colour scheme.
	/// </summary>
	[Collection("Repository")]
	public class SymbologyTests
	{
		private IGCUtility m_util;
		private IGCCredentials m_creds;
		private GCSymbology m_symbology;

		public SymbologyTests(RepositoryServerFixture server)
		{
			m_util = GCRepository.GetIGCUtility();
			m_creds = m_util.EstablishCredentials("analyst", System.Environment.MachineName);
			m_symbology = new GCSymbology(m_creds, GCRepository.GetIGCColorScheme(m_creds));
			m_symbology.EnvironmentClassID = 1;
		}

		private GCLayerSurrogate Layer(int nLayerID)
		{
			GCLayerSurrogate layer = new GCLayerSurrogate(true);
			layer.SymbologyObject = m_symbology;
			layer.SourceLayer = m_util.OpenProject(7).Layers.FindByID(nLayerID);
			return layer;
		}

		private IGCEntity Entity(int nLayerID, int nEntityID)
		{
			return m_util.OpenProject(7).FindEntityByID(nLayerID, nEntityID);
		}

		/// <summary>
		/// The layer's symbology array (GenerateSymbologyArray called first): line colour, fill colour, style, width by render value.
		/// </summary>
		private static Dictionary<int, int[]> Symbology(GCLayerSurrogate layer, int nCount)
		{
			Dictionary<int, int[]> symbology = new Dictionary<int, int[]>();
			for (int i = 0; i < nCount; i++)
			{
				int nRenderValue = 0, nLineColor = 0, nFillColor = 0, nStyle = 0, nWidth = 0;
				layer.GetSymbologyDefinition(i, ref nRenderValue, ref nLineColor, ref nFillColor, ref nStyle, ref nWidth);
				symbology.Add(nRenderValue, new int[] { nLineColor, nFillColor, nStyle, nWidth });
			}
			return symbology;
		}

		/// <summary>
		/// AllInformation of an entity surrogate: its points, and ID, point count, name, polygon direction and local state in
		/// info; base and current render indices in nBase, nCurrent.
		/// </summary>
		private static double[] AllInformation(IGCEntitySurrogate entity, out object[] info, out int[] nBase, out int[] nCurrent)
		{
			int nState = -1, nID = 0, nPoints = 0, nDirection = 0;
			string strName = null;
			nBase = new int[GCSymbology.REQUIRED_RENDER_INDICES];
			nCurrent = new int[GCSymbology.REQUIRED_RENDER_INDICES];
			double[] dfPoints = entity.AllInformation(ref nState, ref nID, ref nPoints, ref strName, ref nBase, ref nCurrent, ref nDirection);
			info = new object[] { nID, nPoints, strName, nDirection, nState };
			return dfPoints;
		}

		[Fact]
		public void R1_LayerSurrogate_GivesEntityPointsRenderIndicesAndTheirSymbology()
		{
			Entity(71, 711).SetStatusValue(GCStatusValues.WRITE_LOCK, true, 0, m_creds);
			GCLayerSurrogate layer = Layer(71);
			int nCount = layer.GenerateSymbologyArray((int)(RENDEROPTIONS.WRITE_LOCK | RENDEROPTIONS.PRODUCTION_STATE_NEXT), (int)USERFILTER.CURRENT_USER);
			Assert.Equal(2535, nCount);
			Assert.Equal("CUR_C_NS", layer.RendererField);
			Dictionary<int, int[]> symbology = Symbology(layer, nCount);
			object[] info;
			int[] nBase, nCurrent;
			Assert.Equal(new double[] { 0, 0, 0, 10, 0, 0, 10, 10, 0, 0, 10, 0 }, AllInformation(layer.Entity(0), out info, out nBase, out nCurrent));
			Assert.Equal(new object[] { 711, 4, "tile_711", 1, 0 }, info);
			Assert.Equal(nBase, nCurrent);
			// write-locked by this user, valid cache here: the write lock's line, the fill of the next step (TILE, colour 3)
			Assert.Equal(new int[] { 255, 49407, 0, 3 }, symbology[nBase[0]]);
			Assert.Equal(new int[] { 255, 0, 0, 3 }, symbology[nBase[5]]);
			AllInformation(layer.Entity(1), out info, out nBase, out nCurrent);
			Assert.Equal(new object[] { 712, 4, "tile_712", -1, 0 }, info);
			Assert.Equal(new int[] { 12632256, 14745599, 0, 1 }, symbology[nBase[0]]);
		}

		[Fact]
		public void R1_EntityByID_PaintsQueuedEntitiesInTheColourOfTheirFirstQueue()
		{
			GCLayerSurrogate layer = Layer(71);
			IGCQueue active = m_util.CreateQueue(GCQueueType.NAMED, 0, true, false);
			IGCQueue selection = m_util.CreateQueue(GCQueueType.SELECTION, 0, true, false);
			IGCQueue workingSet = m_util.CreateQueue(GCQueueType.WORKING_SET, 0, true, false);
			layer.ActiveQueue = active;
			layer.SelectionQueue = selection;
			layer.WSQueue = workingSet;
			active.Items.Add(new GCQueueItem(Entity(71, 711)));
			selection.Items.Add(new GCQueueItem(Entity(71, 712)));
			Entity(71, 712).SetStatusValue(GCStatusValues.SELECTED, true, 0, m_creds);
			Dictionary<int, int[]> symbology = Symbology(layer, layer.GenerateSymbologyArray(0, (int)USERFILTER.CURRENT_USER));
			object[] info;
			int[] nBase, nCurrent;
			AllInformation(layer.EntityByID(711), out info, out nBase, out nCurrent);
			Assert.Equal(new object[] { 711, 4 }, new object[] { info[0], info[4] });
			Assert.Equal(16711935, symbology[nCurrent[5]][0]);
			AllInformation(layer.EntityByID(712), out info, out nBase, out nCurrent);
			Assert.Equal(1, info[4]);
			Assert.Equal(65535, symbology[nCurrent[5]][0]);
			Assert.True(workingSet.Contains(712));
			workingSet.Items.Add(new GCQueueItem(Entity(71, 711)));
			AllInformation(layer.EntityByID(712), out info, out nBase, out nCurrent);
			Assert.Equal(3, info[4]);
			AllInformation(layer.EntityByID(711), out info, out nBase, out nCurrent);
			Assert.Equal(6, info[4]);
			Assert.Equal(16776960, symbology[nCurrent[5]][0]);
			Assert.Null(layer.EntityByID(799));
		}

		[Fact]
		public void R1_Symbology_RenderOptionsChooseTheRendererFieldAndItsVariations()
		{
			IGCLayer tiles = m_util.OpenProject(7).Layers.FindByID(71);
			object[][] cases =
			{
				new object[] { 0, USERFILTER.CURRENT_USER, "CUR_C_NF", 78 },
				new object[] { RENDEROPTIONS.PRODUCTION_STATE_IN_PROGRESS, USERFILTER.OTHER_USERS, "CUR_O_IP", 2535 },
				new object[] { RENDEROPTIONS.PRODUCTION_STATE_COMPLETE, USERFILTER.ALL_USERS, "CUR_A_CS", 2535 },
				new object[] { RENDEROPTIONS.TRANSITION_STATE | RENDEROPTIONS.PRODUCTION_STATE_COMPLETE, USERFILTER.CURRENT_USER, "CUR_C_TS", 234 },
			};
			foreach (object[] c in cases)
			{
				int nCount = m_symbology.GetSymbologyArray(tiles, Convert.ToInt32(c[0]), Convert.ToInt32(c[1])).Length;
				Assert.Equal(c[2] + " " + c[3], m_symbology.RendererField() + " " + nCount);
			}
			// a line layer whose entity type has no checklist: no step colours; its entity in transition gets the state's fill
			Entity(72, 721).SetTransitionState(GCTransitionState.IN_PROGRESS, 0);
			GCLayerSurrogate lines = Layer(72);
			Assert.Equal(78, lines.GenerateSymbologyArray((int)RENDEROPTIONS.PRODUCTION_STATE_NEXT, (int)USERFILTER.CURRENT_USER));
			lines = Layer(72);
			Dictionary<int, int[]> symbology = Symbology(lines, lines.GenerateSymbologyArray((int)RENDEROPTIONS.TRANSITION_STATE, (int)USERFILTER.CURRENT_USER));
			object[] info;
			int[] nBase, nCurrent;
			Assert.Equal(new double[] { 0, 0, 0, 5, 5, 0, 10, 0, 0 }, AllInformation(lines.Entity(0), out info, out nBase, out nCurrent));
			Assert.Equal(new object[] { 721, 3, "break_721", 0, 0 }, info);
			Assert.Equal(new int[] { 8388608, 0, 4, 1 }, symbology[nBase[6]]);
		}
	}
}
