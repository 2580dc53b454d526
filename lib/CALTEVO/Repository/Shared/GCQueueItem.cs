/*
 * Identifies a queued entity by its project, layer and entity IDs, plus a message ID. Two items
 * are equal, and hash alike, when their entity IDs match, whatever their project, layer or
 * message. Hash-based collections therefore keep at most one item per entity ID. Filling an item
 * from another item or from an entity always resets the message ID to 0.
 */
using System;

using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
    [Serializable]
    public class GCQueueItem : IGCQueueItem
    {
        private Int32 m_nProjectID = 0;
        private Int32 m_nLayerID = 0;
        private Int32 m_nEntityID = 0;
        private Int32 m_nMessageID = 0;

        /// <summary>
        /// For example, items (project 1, entity 5) and (project 2, entity 5) compare equal. Null,
        /// or an object of a different type, compares unequal.
        /// </summary>
        public override System.Boolean Equals(System.Object obj)
        {
            GCQueueItem item = obj as GCQueueItem;

            if (item != null && this.m_nEntityID == item.m_nEntityID)
                return true;

            return false;
        }

        /// <summary>
        /// The entity ID serves directly as the hash, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return m_nEntityID;
        }

        public GCQueueItem()
        {
        }

        /// <summary>
        /// The source must be a GCQueueItem. Null or any other implementation leaves src null, and
        /// the field reads throw.
        /// </summary>
        public GCQueueItem(IGCQueueItem iSrcItem)
        {
            GCQueueItem src = iSrcItem as GCQueueItem;

            m_nProjectID = src.m_nProjectID;
            m_nLayerID = src.m_nLayerID;
            m_nEntityID = src.m_nEntityID;
            m_nMessageID = 0;
        }

        public GCQueueItem(IGCEntity iGCEntity)
        {
            PopulateFromEntity(iGCEntity);
        }

        public void PopulateFromEntity(IGCEntity iGCEntity)
        {
            m_nProjectID = iGCEntity.ProjectID;
            m_nLayerID = iGCEntity.LayerID;
            m_nEntityID = iGCEntity.ID;
            m_nMessageID = 0;
        }

        /// <summary>
        /// Overwrites this item in place. As with the copying constructor, the source must be a
        /// GCQueueItem.
        /// </summary>
        public void Copy(IGCQueueItem iSrcItem)
        {
            GCQueueItem src = iSrcItem as GCQueueItem;

            m_nProjectID = src.m_nProjectID;
            m_nLayerID = src.m_nLayerID;
            m_nEntityID = src.m_nEntityID;
            m_nMessageID = 0;
        }


        #region Properties
        public Int32 ProjectID
        {
            get
            {
                return m_nProjectID;
            }
            set
            {
                m_nProjectID = value;
            }
        }
        public Int32 LayerID
        {
            get
            {
                return m_nLayerID;
            }
            set
            {
                m_nLayerID = value;
            }
        }
        public Int32 EntityID
        {
            get
            {
                return m_nEntityID;
            }
            set
            {
                m_nEntityID = value;
            }
        }
        public Int32 MessageID
        {
            get
            {
                return m_nMessageID;
            }
            set
            {
                m_nMessageID = value;
            }
        }
        #endregion
    }
}
