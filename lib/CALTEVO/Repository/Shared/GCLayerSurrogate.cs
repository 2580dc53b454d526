/*
 * Wraps one layer and hands out a single reusable entity surrogate, filled on each request with
 * base renderer indices and a name from the symbology object. SourceLayer and SymbologyObject must
 * be set before any lookup. Setting SourceLayer caches the layer's ID, entity collection, entity
 * count and base graphic type, and also pushes the graphic type to the entity surrogate. The queue
 * setters store their queues on that surrogate. EntityByID and Entity both overwrite and return
 * the same instance, so a reference from an earlier call changes on the next lookup.
 */
using CALTEVO.Repository.API;

namespace CALTEVO.Repository
{
	namespace Shared
{
	public class GCLayerSurrogate : IGCLayerSurrogate
	{
		private IGCLayer			m_iGCLayer;
		private GCBaseGraphicType	m_BaseGraphicType;
		private int					m_nEntityCount;
		private GCSymbology			m_gpmSymbology;
		private int					m_nLayerID;
		private GCEntitySurrogate	m_gpmEntitySurrogate;
		private	IGCSymbologyDefinition[]	m_SymArray;
		private IGCEntitiesCollection	m_iEntities;

		public GCLayerSurrogate( bool bNeedGraphics )
		{
			// This one surrogate instance is what every lookup returns.
			m_gpmEntitySurrogate = new GCEntitySurrogate( bNeedGraphics );
		}
		
		public GCBaseGraphicType BaseGraphicType
		{
			get
			{
				// Reads the layer directly rather than the cached field, so SourceLayer must be
				// set first.
				return m_iGCLayer.BaseGraphicType;
			}
		}

		public void CurrentRenderIndices( int[] nBaseRenderIndices, ref int[] nCurrentRenderIndices, int nLocalState )
		{
			m_gpmSymbology.GetCurrentRendererIndices( nBaseRenderIndices, ref nCurrentRenderIndices, nLocalState );
		}

		public int GenerateSymbologyArray(int renderOptions, int userFilter)
		{
			// The array is built only once; later calls with other renderOptions or userFilter
			// return the cached length.
			if (m_SymArray == null)
			{
				m_SymArray = m_gpmSymbology.GetSymbologyArray(m_iGCLayer, renderOptions, userFilter);
			}
			return m_SymArray.Length;
		}

		/// <summary>
		/// GenerateSymbologyArray must run first, and i must lie in 0 to its returned length minus
		/// one.
		/// </summary>
		public void GetSymbologyDefinition(int i, ref int RenderValue, ref int LineColor, ref int FillColor, ref int Style, ref int Width)
		{
			RenderValue = m_SymArray[i].RenderValue;
			LineColor = m_SymArray[i].LineColor;
			FillColor = m_SymArray[i].FillColor;
			Style = m_SymArray[i].Style;
			Width = m_SymArray[i].Width;
		}

		public string RendererField
		{
			get
			{
				return m_gpmSymbology.RendererField();
			}
		}
		
		public object WSQueue
		{
			set
			{
				// A value that is not an IGCQueue becomes null, which turns off queue item
				// creation in lookups.
				m_gpmEntitySurrogate.m_WSQueue = value as IGCQueue;
			}
		}
		public object SelectionQueue
		{
			set
			{
				m_gpmEntitySurrogate.m_SelectionQueue = value as IGCQueue;
			}
		}
		public object ActiveQueue
		{
			set
			{
				m_gpmEntitySurrogate.m_ActiveQueue = value as IGCQueue;
			}
		}
		public object SourceLayer
		{
			get
			{
				return m_iGCLayer;
			}
			set
			{
				// The value must be an IGCLayer, since the lines below dereference the cast
				// result.
				m_iGCLayer = value as IGCLayer;
				m_nLayerID = m_iGCLayer.ID;
				m_iEntities = m_iGCLayer.Entities;
				// The count is captured here, so NumEntities does not follow later changes to the
				// layer.
				m_nEntityCount = m_iEntities.Count;
				m_BaseGraphicType = m_iGCLayer.BaseGraphicType;
				m_gpmEntitySurrogate.m_BaseGraphicType = m_BaseGraphicType;
			}
		}
		public int ID
		{
			get
			{
				if (m_iGCLayer != null)
				{
					return m_iGCLayer.ID;
				}
				// Returns zero until a source layer is set.
				return 0;
			}
		}
		public int NumEntities
		{
			get
			{
				return m_nEntityCount;
			}
		}
		public object SymbologyObject
		{
			set
			{
				// A value that is not a GCSymbology becomes null, and every lookup and
				// RendererField dereference it.
				m_gpmSymbology = value as GCSymbology;
			}
		}
		public IGCEntitySurrogate EntityByID(int nEntityID)
		{
			m_gpmEntitySurrogate.SetByID( m_iEntities, nEntityID );
					
			// When SetByID leaves no source entity, null is returned and the symbology is not
			// consulted.
			if (m_gpmEntitySurrogate.SourceEntity == null)
			{
				return null;
			}

			bool bGeneratesQueueItem = false;
			// Writes the renderer indices into the surrogate's array by ref and its name through
			// the out parameter.
			m_gpmSymbology.GetBaseRendererIndices(ref m_gpmEntitySurrogate.m_nBaseRenderIndices, m_gpmEntitySurrogate.SourceEntity as IGCEntity, m_BaseGraphicType, m_nLayerID, m_iGCLayer, out bGeneratesQueueItem, out m_gpmEntitySurrogate.m_strName);
			if (bGeneratesQueueItem)
			{
				if (m_gpmEntitySurrogate.m_WSQueue != null)
				{
					// Skips adding when the surrogate's m_bInWSQueue flag is already set.
					if (!m_gpmEntitySurrogate.m_bInWSQueue)
					{
						GCQueueItem item = new GCQueueItem( m_gpmEntitySurrogate.SourceEntity as IGCEntity );
						m_gpmEntitySurrogate.m_WSQueue.Items.AddNoModify( item );
					}
				}
			}

			m_gpmEntitySurrogate.m_gpmSymbology = m_gpmSymbology;

			return m_gpmEntitySurrogate;
		}

		public IGCEntitySurrogate Entity(int nIndex)
		{
			int nEntityID;
			// Maps the position to an entity and reports that entity's ID.
			IGCEntity iGCEntity = m_iGCLayer.GetEntity( nIndex, out nEntityID );
			return GetEntitySurrogate( iGCEntity, nEntityID );
		}

		private IGCEntitySurrogate GetEntitySurrogate(IGCEntity iGCEntity, int nEntityID)
		{
			// Unlike EntityByID, this path has no null check on the entity before calling the
			// symbology.
			m_gpmEntitySurrogate.m_nID = nEntityID;

			m_gpmEntitySurrogate.SourceEntity = iGCEntity;

			// now get the base renderer settings
			bool bGeneratesQueueItem = false;
			m_gpmSymbology.GetBaseRendererIndices(ref m_gpmEntitySurrogate.m_nBaseRenderIndices, iGCEntity, m_BaseGraphicType, m_nLayerID, m_iGCLayer, out bGeneratesQueueItem, out m_gpmEntitySurrogate.m_strName);
			if (bGeneratesQueueItem)
			{
				if (m_gpmEntitySurrogate.m_WSQueue != null)
				{
					if (!m_gpmEntitySurrogate.m_bInWSQueue)
					{
						GCQueueItem item = new GCQueueItem(iGCEntity);
						m_gpmEntitySurrogate.m_WSQueue.Items.AddNoModify( item );
					}
				}
			}

			m_gpmEntitySurrogate.m_gpmSymbology = m_gpmSymbology;

			return m_gpmEntitySurrogate;
		}
	}
}
}
