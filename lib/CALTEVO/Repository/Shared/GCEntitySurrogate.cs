/*
 * Caches one entity's ID, name, render indices and queue membership and, if graphics were
 * requested at construction, its points flattened into X,Y,Z triples, so callers read them without
 * going back to the entity. SetByID loads by ID through the entities collection. The SourceEntity
 * setter takes an entity directly and tests each queue itself. Both reset and refill the point
 * cache in the same way. AllInformation and CurrentRenderIndices pack queue membership into a bit
 * mask and pass it, with the base indices, to the symbology object to get the current render
 * indices. The public queue, symbology and base graphic type fields are read during loading and
 * rendering, so they need to be set before those calls.
 */
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository
{
    namespace Shared
    {
	
        public class GCEntitySurrogate: IGCEntitySurrogate
        {
            private IGCEntity	m_iGCEntity ;
            public int		m_nID;
            /// <summary>
            /// Sized once from the symbology constant. AllInformation copies every element into the
            /// caller's array, so that array needs at least this many slots.
            /// </summary>
            public int[]	m_nBaseRenderIndices = new int[GCSymbology.REQUIRED_RENDER_INDICES];
            public string		m_strName;
            private int		m_nNumPoints;
            /// <summary>
            /// Flat array with three doubles per point (X, Y, Z), so point i occupies elements 3*i
            /// to 3*i+2. It is null when no points were loaded.
            /// </summary>
            private double[]	m_dfRawPoints;
            private int		m_nPolygonDirection;
            public GCBaseGraphicType	m_BaseGraphicType;
            private bool		m_bInActiveQueue;
            private bool		m_bInSelectionQueue;
            public  bool		m_bInWSQueue;
            /// <summary>
            /// Set only by the constructor. When false, loading leaves the point cache empty and
            /// never reads the entity's graphic.
            /// </summary>
            private bool		m_bNeedGraphics;

            public GCSymbology		m_gpmSymbology;
            public IGCQueue		m_WSQueue;
            public IGCQueue		m_ActiveQueue;
            public IGCQueue		m_SelectionQueue;

		
            public GCEntitySurrogate(bool bNeedGraphics)
            {
                m_bNeedGraphics = bNeedGraphics;
            }
		
            /// <summary>
            /// Fills every ref output from the cached fields and returns the cached point array
            /// reference itself, so anything the caller writes into it is seen by PointArray and
            /// the point readers.
            /// </summary>
            public double[] AllInformation( ref int nLocalState,
                ref int nID, 
                ref int nNumPoints,
                ref string strName, 
                ref int[] nBaseRenderIndices, 
                ref int[] nCurrentRenderIndices, 
                ref int nPolygonDirection)
            {
                nID = m_nID;
                nNumPoints = m_nNumPoints;
                nPolygonDirection = m_nPolygonDirection;
                strName = m_strName;

                for (int i = 0; i < m_nBaseRenderIndices.Length; i++)
                {
                    nBaseRenderIndices[i] = m_nBaseRenderIndices[i];
                }
			
                // Builds the state mask: the active queue sets 0x0004, selection sets 0x0001 and
                // WS sets 0x0002. A flag counts only when its queue is non-null. For example,
                // membership in the selection and WS queues only gives 0x0003.
                nLocalState = 0;
                if (m_ActiveQueue != null)
                {
                    if (m_bInActiveQueue)
                    {
                        nLocalState = nLocalState | 0x0004;
                    }
                }
                if (m_SelectionQueue != null)
                {
                    if (m_bInSelectionQueue)
                    {
                        nLocalState = nLocalState | 0x0001;
                    }
                }
                if (m_WSQueue != null)
                {
                    if (m_bInWSQueue)
                    {
                        nLocalState = nLocalState | 0x0002;
                    }
                }

                //get the updated array of current renderer settings indices
                m_gpmSymbology.GetCurrentRendererIndices(m_nBaseRenderIndices, ref nCurrentRenderIndices, nLocalState);		

                return m_dfRawPoints;
            }

            public int NumPoints
            {
                get
                {
                    return m_nNumPoints;
                }
            }
		
            public double[] PointArray
            {
                get
                {
                    return m_dfRawPoints;
                }
            }

            /// <summary>
            /// Reads X and Y of point nIndex from the flat array; for example, nIndex 2 reads
            /// elements 6 and 7, and Z is skipped. It throws if no points were loaded or nIndex is
            /// past the last point.
            /// </summary>
            public void Points( int nIndex, ref double dfX, ref double dfY )
            {
                dfX = m_dfRawPoints[3*nIndex];
                dfY = m_dfRawPoints[3*nIndex+1];
            }

            public double PointX( int nIndex )
            {
                return m_dfRawPoints[3*nIndex];
            }

            public double PointY( int nIndex )
            {
                return m_dfRawPoints[3*nIndex+1];
            }

            public int[] BaseRenderIndices
            {
                get
                {
                    return m_nBaseRenderIndices;
                }
            }
		
            /// <summary>
            /// Loads by ID. The queue flags are cleared first, but the point fields are reset only
            /// after a successful lookup. When no entity is found, the earlier points, count and
            /// direction stay as they were and the held entity becomes null.
            /// </summary>
            public void SetByID(IGCEntitiesCollection iEntities, int nEntityID)
            {
                m_nID = nEntityID;

                m_bInActiveQueue = false;
                m_bInSelectionQueue = false;
                m_bInWSQueue = false;

                int nLocalState;
                m_iGCEntity = iEntities.PrivateFindByID( GCStatusValues.eRelease, nEntityID, m_ActiveQueue, m_SelectionQueue, m_WSQueue, out nLocalState );

                if (m_iGCEntity == null)
                {
                    return;
                }

                // Decodes the lookup's state mask with 0x0001 as active, 0x0002 as selection and
                // 0x0004 as WS; for example, 0x0005 marks active and WS.
                m_bInActiveQueue    = (nLocalState & 0x0001) == 0x0001;
                m_bInSelectionQueue = (nLocalState & 0x0002) == 0x0002;
                m_bInWSQueue	    = (nLocalState & 0x0004) == 0x0004;

                m_nNumPoints = 0;
                m_dfRawPoints = null;
                m_nPolygonDirection = 0;
                if (m_bNeedGraphics)
                {
                    IGCGraphic iGCGraphic = m_iGCEntity.Graphic;
                    // Points are copied only for area, line, point and annotation types, and only
                    // with a non-null graphic, a positive ID and at least one point. Any other
                    // case leaves the count at 0 and the array null.
                    if (m_BaseGraphicType == GCBaseGraphicType.eArea ||
                        m_BaseGraphicType == GCBaseGraphicType.eLine ||
                        m_BaseGraphicType == GCBaseGraphicType.ePoint ||
                        m_BaseGraphicType == GCBaseGraphicType.eAnnotation)
                    {
                        if (iGCGraphic != null && m_nID > 0)
                        {
                            IGCPointsCollection	iPoints = iGCGraphic.Points;
                            if (iPoints != null && iPoints.Count > 0)
                            {
                                m_nNumPoints = iPoints.Count;
                                m_dfRawPoints = new double[m_nNumPoints*3];
                                int i = 0;
                                foreach( IGCSinglePoint p in iPoints )
                                {
                                    m_dfRawPoints[i*3] = p.X;
                                    m_dfRawPoints[i*3+1] = p.Y;
                                    m_dfRawPoints[i*3+2] = p.Z;
                                    i++;
                                }

                                if (m_BaseGraphicType == GCBaseGraphicType.eArea ||
                                    m_BaseGraphicType == GCBaseGraphicType.eLine)
                                {
                                    // Only graphics that implement IGCPolygon supply a direction;
                                    // other area or line graphics keep 0.
                                    m_nPolygonDirection = (iGCGraphic is IGCPolygon) ? (iGCGraphic as IGCPolygon).PolygonDirection : 0;
                                }
                            }
                        }
                    }
                }
		    } // end SetByID

            public object SourceEntity
            {
                get
                {
                    return m_iGCEntity;
                }
                set
                {
                    // A value that is not an IGCEntity becomes null, and with graphics enabled the
                    // Graphic read below then throws.
                    m_iGCEntity = value as IGCEntity;

                    m_nNumPoints = 0;
                    m_dfRawPoints = null;
                    m_nPolygonDirection = 0;
                    if (m_bNeedGraphics)
                    {
                        IGCGraphic iGCGraphic = m_iGCEntity.Graphic;
                        if (m_BaseGraphicType == GCBaseGraphicType.eArea ||
                            m_BaseGraphicType == GCBaseGraphicType.eLine ||
                            m_BaseGraphicType == GCBaseGraphicType.ePoint ||
                            m_BaseGraphicType == GCBaseGraphicType.eAnnotation )
                        {
                            // Uses m_nID, which this setter never changes, so the ID must already
                            // match the entity for points to load and for the queue tests below to
                            // mean anything.
                            if (iGCGraphic != null && m_nID > 0)
                            {
                                IGCPointsCollection	iPoints = iGCGraphic.Points;
                                if (iPoints != null && iPoints.Count > 0)
                                {
                                    m_nNumPoints = iPoints.Count;
                                    m_dfRawPoints = new double[m_nNumPoints*3];
                                    int i = 0;
                                    foreach( IGCSinglePoint p in iPoints )
                                    {
                                        m_dfRawPoints[i*3] = p.X;
                                        m_dfRawPoints[i*3+1] = p.Y;
                                        m_dfRawPoints[i*3+2] = p.Z;
                                        i++;
                                    }

                                    if (m_BaseGraphicType == GCBaseGraphicType.eArea ||
                                        m_BaseGraphicType == GCBaseGraphicType.eLine)
                                    {
                                        m_nPolygonDirection = (iGCGraphic is IGCPolygon) ? (iGCGraphic as IGCPolygon).PolygonDirection : 0;
                                    }
                                }
                            }
                        }
                    }

                    // Membership is tested directly against each non-null queue by the cached ID,
                    // rather than decoded from a lookup mask as in SetByID.
                    m_bInActiveQueue = false;
                    if (m_ActiveQueue != null)
                    {
                        if (m_ActiveQueue.Contains(m_nID))
                        {
                            m_bInActiveQueue = true;
                        }
                    }

                    m_bInSelectionQueue = false;
                    if (m_SelectionQueue != null)
                    {
                        if (m_SelectionQueue.Contains(m_nID))
                        {
                            m_bInSelectionQueue = true;
                        }
                    }

                    m_bInWSQueue = false;
                    if (m_WSQueue != null)
                    {
                        if (m_WSQueue.Contains(m_nID))
                        {
                            m_bInWSQueue = true;
                        }
                    }
                }
            }
		
            public GCBaseGraphicType BaseGraphicType
            {
                get
                {
                    return m_BaseGraphicType;
                }
            }

            /// <summary>
            /// Reads the ID from the held entity rather than m_nID, so it throws when no entity is
            /// held, for example after a failed SetByID.
            /// </summary>
            public int ID
            {
                get
                {
                    return m_iGCEntity.ID;
                }
            }

            /// <summary>
            /// Makes the same symbology call as the end of AllInformation, but uses a state mask
            /// from the caller instead of one built from the queue flags.
            /// </summary>
            public void CurrentRenderIndices(ref int[] nCurrentRendererIndices, int nLocalState)
            {
                m_gpmSymbology.GetCurrentRendererIndices( m_nBaseRenderIndices, ref nCurrentRendererIndices, nLocalState );
            }
        }
    }
}
