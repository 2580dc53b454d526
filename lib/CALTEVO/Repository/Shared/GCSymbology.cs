using System;
using CALTEVO.Repository.API;
using Infragistics.Win.UltraWinGrid;

namespace CALTEVO.Repository.Shared
{
    /// <summary>
    /// Holds the color scheme, the per-layer entity type order and the step color tables, and turns
    /// them into render values. EnvironmentClassID stays 0 until it is set, and every lookup below
    /// passes it.
    /// </summary>
    [Serializable()]
    public class GCSymbology
    {
        /// <summary>
        /// The stride between cache digits: CACHE_INCREMENT = 6 transitions × 64 steps = 384.
        /// </summary>
        public int COLOR_INCREMENT_VALUE { get { return CACHE_INCREMENT; } }

        /// <summary>
        /// Minimum length of the array filled by GetBaseRendererIndices: three groups of seven
        /// (current 0-6, production state 7-13, transition 14-20).
        /// </summary>
        public const int REQUIRED_RENDER_INDICES = 21;

        /// <summary>
        /// Values of the nColor loop in GetSymbologyArray, where 0 is the entity type's own
        /// symbology. nColor - 1 picks the highlight sub-region, so select, working set and named
        /// queue land in sub-regions 0, 1 and 2, the same order GetCurrentRendererIndices uses.
        /// </summary>
        private const int SELECT_INDEX = 1;
        private const int WORKING_SET_INDEX = 2;
        private const int NAMED_QUEUE_INDEX = 3;

        /// <summary>
        /// Lock digit values, which ApplyLock also produces; 0 means no lock, and 4 and 5 are
        /// annotation lock combined with a write or a read lock.
        /// </summary>
        private const int WRITE_LOCK_INDEX = 1;
        private const int READ_LOCK_INDEX = 2;
        private const int ANNO_LOCK_INDEX = 3;
        private const int WRITE_ANNO_LOCK_INDEX = 4;
        private const int READ_ANNO_LOCK_INDEX = 5;

        /// <summary>
        /// nWS digit value for entities queued by other users; status bit 0x40 adds
        /// WS_OTHERS_INCREMENT for it in GetBaseRendererIndices.
        /// </summary>
        private const int WORKING_SET_OTHERS_INDEX = 1;

        /// <summary>
        /// Cache digit values matched by the nCache loop and by ApplyCache; digit 0 means no cache
        /// state.
        /// </summary>
        private const int CACHE_VALID_WH_INDEX = 1;
        private const int CACHE_INVALID_WH_VALID_LOCAL_INDEX = 2;
        private const int CACHE_INVALID_WH_INVALID_LOCAL_INDEX = 3;

        /// <summary>
        /// Radix of each digit. NUM_STEP_INDICES also sizes the step color tables and matches the
        /// 6-bit step fields (mask 0x3F, 0 to 63) in the status words.
        /// </summary>
        private const int NUM_COLOR_INDICES = 4;
        private const int NUM_WS_OTHERS_INDICES = 2;
        private const int NUM_LOCK_INDICES = 6;
        private const int NUM_CACHE_INDICES = 3;
        private const int NUM_TRANSITION_INDICES = 6;
        private const int NUM_STEP_INDICES = 64;

        /// <summary>
        /// BASE_RENDER_VARIATIONS = 2 × 6 × 3 × 6 × 64 = 13824 values for nColor 0.
        /// SUB_RENDER_VARIATIONS = 6 × 64 = 384 per highlight kind. MAX = 13824 + 3 × 384 = 14976,
        /// which stays under RENDER_ID_INCREMENT (16384), so the blocks of neighbouring entity
        /// types never overlap.
        /// </summary>
        private const int BASE_RENDER_VARIATIONS = NUM_WS_OTHERS_INDICES * NUM_LOCK_INDICES * NUM_CACHE_INDICES * NUM_TRANSITION_INDICES * NUM_STEP_INDICES;
        private const int SUB_RENDER_VARIATIONS = NUM_TRANSITION_INDICES * NUM_STEP_INDICES;
        private const int MAX_NUM_RENDER_VARIATIONS = BASE_RENDER_VARIATIONS + (3 * SUB_RENDER_VARIATIONS);
        /// <summary>
        /// Width of each entity type's block, 2^14. GetCurrentRendererIndices splits values with
        /// 0x3FFF and 0xFFFFC000, which only works while this stays 0x4000.
        /// </summary>
        private const int RENDER_ID_INCREMENT = 0x4000;

        /// <summary>
        /// Digit strides, working outward from step = 1: TRANSITION 64, CACHE 384, LOCK 1152,
        /// WS_OTHERS 6912. For example, nWS 1, lock 2, cache 1, transition 1, step 3 in block 0
        /// gives 6912 + 2304 + 384 + 64 + 3 = 9667.
        /// </summary>
        public const int WS_OTHERS_INCREMENT = NUM_LOCK_INDICES * LOCK_INCREMENT;
        public const int LOCK_INCREMENT = NUM_CACHE_INDICES * CACHE_INCREMENT;
        private const int CACHE_INCREMENT = NUM_TRANSITION_INDICES * TRANSITION_INCREMENT;
        private const int TRANSITION_INCREMENT = NUM_STEP_INDICES;
        private const int STEP_INCREMENT = 1;

        /// <summary>
        /// For point entity types the innermost digit is a character index from 0 to 63 instead of
        /// a step. It has the same stride as the step digit.
        /// </summary>
        private const int CHARACTER_INDICES = 64;
        private const int CHARACTER_INDEX_INCREMENT = 1;

        /// <summary>
        /// Source of every symbology copied in GetSymbologyArray; replaced by ResetColorScheme.
        /// </summary>
        private IGCColorScheme m_iColorScheme;
        /// <summary>
        /// m_nEnvClassID is passed to the checklist, entity-type symbology and status value
        /// lookups.
        /// </summary>
        private int m_nEnvID, m_nEnvClassID;

        /// <summary>
        /// System symbologies loaded by ResetColorScheme. GetSymbologyArray wraps each one in a new
        /// GCSymbologyDefinition before setting styles or colors on the entry.
        /// </summary>
        private GCSymbologyDefinition m_Sym_SELECT;
        private GCSymbologyDefinition m_Sym_WORKING_SET;
        private GCSymbologyDefinition m_Sym_WORKING_SET_OTHERS;
        private GCSymbologyDefinition m_Sym_WRITE_LOCK;
        private GCSymbologyDefinition m_Sym_READ_LOCK;
        private GCSymbologyDefinition m_Sym_NAMED_QUEUE;
        private GCSymbologyDefinition m_Sym_ANNOTATION_LOCK;
        private GCSymbologyDefinition m_Sym_CACHE_VALID_WH;
        private GCSymbologyDefinition m_Sym_CACHE_INVALID_WH_VALID_LOCAL;
        private GCSymbologyDefinition m_Sym_CACHE_INVALID_WH_INVALID_LOCAL;

        /// <summary>
        /// One fill symbology per transition index. When transitions are filled, GetSymbologyArray
        /// uses entries 1 to 5 as transition styles.
        /// </summary>
        private GCSymbologyDefinition[] m_BaseSymFillDefs;

        /// <summary>
        /// Passed to GetStatusValuesEncoded when an entity's status is decoded.
        /// </summary>
        private IGCCredentials m_Creds;

        /// <summary>
        /// Render options and user filter recorded by the last GetSymbologyArray call, and which
        /// fill mode it chose. The parameterless RendererField names the field from these.
        /// </summary>
        private int m_nLastRenderOptions, m_nLastUserFilter;
        private bool m_bLastRendererFilledWithTransition, m_bLastRendererFilledWithProductionState;

        /// <summary>
        /// Cache of the layer's entity type IDs in enumeration order, skipping types with no base
        /// graphic. A type's position plus one is its block number. m_nLastLayerID is the layer the
        /// cache was built for.
        /// </summary>
        private int m_nLastLayerID;
        private int[] m_nEntityTypes;

        /// <summary>
        /// Step color tables, always 64 long. Position n holds the color and ID for step n;
        /// position 0 is left at 0 and position 63 is the checklist-complete entry.
        /// </summary>
        public int m_nNumColors;
        public int[] m_StepColors;
        public int[] m_StepColorIDs;

        /// <summary>
        /// Clears the entity type cache and loads every scheme-derived field through
        /// ResetColorScheme. The color scheme must not be null, because ResetColorScheme
        /// dereferences it.
        /// </summary>
        public GCSymbology(IGCCredentials iGCCreds, IGCColorScheme iColorScheme)
        {
            m_Creds = iGCCreds;

            m_nEntityTypes = null;

            ResetColorScheme(iColorScheme);
        }

        /// <summary>
        /// Reloads all symbologies and step colors from a scheme, and zeroes the layer key so the
        /// next lookup rebuilds the entity type order.
        /// </summary>
        public void ResetColorScheme(IGCColorScheme iColorScheme)
        {
            m_nLastLayerID = 0;

            m_iColorScheme = iColorScheme;

            // With the `as` casts, a scheme entry of another type is stored as null.
            m_Sym_SELECT = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillSelectedEntities) as GCSymbologyDefinition;
            m_Sym_WORKING_SET = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillWorkingSetEntities) as GCSymbologyDefinition;
            m_Sym_WORKING_SET_OTHERS = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillWorkingSetOtherUsers) as GCSymbologyDefinition;
            m_Sym_WRITE_LOCK = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillEntitiesLockedforWrite) as GCSymbologyDefinition;
            m_Sym_READ_LOCK = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillEntitiesLockedforRead) as GCSymbologyDefinition;
            m_Sym_NAMED_QUEUE = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillSelectedNamedQueueEntities) as GCSymbologyDefinition;
            m_Sym_ANNOTATION_LOCK = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillEntitiesLockedAnnotations) as GCSymbologyDefinition;
            m_Sym_CACHE_VALID_WH = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillCacheValidOnWarehouse) as GCSymbologyDefinition;
            m_Sym_CACHE_INVALID_WH_VALID_LOCAL = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillCacheValidLocal) as GCSymbologyDefinition;
            m_Sym_CACHE_INVALID_WH_INVALID_LOCAL = m_iColorScheme.GetSystemSymbology(GCSystemSymbology.gcsysfillCacheInvalidWarehouseInvalidLocal) as GCSymbologyDefinition;

            // Six entries, one per transition index.
            m_BaseSymFillDefs = new GCSymbologyDefinition[NUM_TRANSITION_INDICES];
            m_BaseSymFillDefs[0] = m_iColorScheme.GetSystemFillSymbology(GCSystemFillSymbology.gcsysfillAS) as GCSymbologyDefinition;
            m_BaseSymFillDefs[1] = m_iColorScheme.GetSystemFillSymbology(GCSystemFillSymbology.gcsysfillOlive) as GCSymbologyDefinition;
            m_BaseSymFillDefs[2] = m_iColorScheme.GetSystemFillSymbology(GCSystemFillSymbology.gcsysfillPierced) as GCSymbologyDefinition;
            m_BaseSymFillDefs[3] = m_iColorScheme.GetSystemFillSymbology(GCSystemFillSymbology.gcsysfillPlatform) as GCSymbologyDefinition;
            m_BaseSymFillDefs[4] = m_iColorScheme.GetSystemFillSymbology(GCSystemFillSymbology.gcsysfillStrips) as GCSymbologyDefinition;
            m_BaseSymFillDefs[5] = m_iColorScheme.GetSystemFillSymbology(GCSystemFillSymbology.gcsysfillBlue) as GCSymbologyDefinition;

            // Step colors come from the scheme's checklist step collection, called with false.
            IGCColorsCollection iColors = m_iColorScheme.GetChecklistStepColorDefinitions(false);
            m_nNumColors = NUM_STEP_INDICES;
            m_StepColors = new int[m_nNumColors];
            m_StepColorIDs = new int[m_nNumColors];
            // Filling starts at position 1 so that position 0, with ID 0 and color 0, stands for
            // no step.
            int c = 1;
            foreach (IGCColor iColor in iColors)
            {
                m_StepColorIDs[c] = iColor.ID;
                m_StepColors[c]   = iColor.Color;
                c++;

                // Stops after position 63 is written, so at most 63 colors are read.
                if (c == m_nNumColors)
                    break;
            }
            // Position 63 is always overwritten with ID 63 and the checklist-complete color,
            // whatever the collection held there.
            m_StepColorIDs[m_nNumColors - 1] = m_nNumColors - 1;
            m_StepColors[m_nNumColors - 1] = m_iColorScheme.ChecklistCompleteColor;
        }

        /// <summary>
        /// Builds or reuses the entity type order, using the layer's own ID as the cache key.
        /// </summary>
        private int GenerateEntityTypesArray(IGCLayer iGCLayer)
        {
            return GenerateEntityTypesArray(iGCLayer.ID, iGCLayer);
        }

        /// <summary>
        /// Zeroes the layer key so the next lookup rebuilds the entity type order, even for a layer
        /// ID seen before.
        /// </summary>
        public void SwitchProjects()
        {
            m_nLastLayerID = 0;
        }

        /// <summary>
        /// Returns how many entity types on the layer have a base graphic. The ID array is rebuilt
        /// only when nLayerID differs from the cached one.
        /// </summary>
        private int GenerateEntityTypesArray(int nLayerID, IGCLayer iGCLayer)
        {
            if (nLayerID == m_nLastLayerID)
                return m_nEntityTypes.Length;

            m_nLastLayerID = nLayerID;

            // The first pass counts qualifying types to size the array; the second fills it in the
            // same enumeration order.
            IGCEntityTypesCollection iEntTypes = iGCLayer.SupportedEntityTypes;
            int nNumEntityTypes = 0;
            foreach (IGCEntityType iEntType in iEntTypes)
            {
                if (iEntType.BaseGraphicType != GCBaseGraphicType.gcbasegraphicNone)
                    nNumEntityTypes++;
            }

            int nIndex = 0;
            m_nEntityTypes = new int[nNumEntityTypes];
            foreach (IGCEntityType iEntType in iEntTypes)
            {
                if (iEntType.BaseGraphicType != GCBaseGraphicType.gcbasegraphicNone)
                {
                    m_nEntityTypes[nIndex] = iEntType.ID;
                    nIndex++;
                }
            }

            return m_nEntityTypes.Length;
        }

        /// <summary>
        /// Returns the 1-based position of the type ID in the cached order. For cached IDs {7, 12,
        /// 30}, ID 12 gives 2 and its block starts at 32768.
        /// </summary>
        private int GetIndex(int nEntityTypeID)
        {
            int nIndex = 1;
            foreach (int nID in m_nEntityTypes)
            {
                if (nID == nEntityTypeID)
                    return nIndex;

                nIndex++;
            }

            // Unknown type IDs give 0, which maps them to block 0.
            return 0;
        }

        /// <summary>
        /// Builds a flat array of symbology entries for every render value a layer's entity types
        /// can take under these options. Each entry is tagged with its RenderValue, and the array
        /// is cut to the number actually produced. The recorded options feed RendererField.
        /// </summary>
        public GCSymbologyDefinition[] GetSymbologyArray(IGCLayer iGCLayer, int nRenderOptions, int nUserFilter)
        {
            // bClassificationLock is set per entity type below; the others come from the render
            // flags.
            bool bWriteLock = false, bReadLock = false, bAnnotationLock = false, bWorkingSetOthers = false, bClassificationLock = false;
            bool bCacheValidWarehouse = false, bCacheInvalidWarehouseValidClient = false;

            // Recorded so the parameterless RendererField can name the field this array matches.
            m_nLastRenderOptions = nRenderOptions;
            m_nLastUserFilter = nUserFilter;

            m_bLastRendererFilledWithTransition = false;
            m_bLastRendererFilledWithProductionState = false;

            if ((nRenderOptions & (int)GCRenderFlags.gcrfLocks) > 0)
                bWriteLock = true;
            if ((nRenderOptions & (int)GCRenderFlags.gcrfReadLocks) > 0)
                bReadLock = true;
            if ((nRenderOptions & (int)GCRenderFlags.gcrfAnnotationLocks) > 0)
                bAnnotationLock = true;            
            if ((nRenderOptions & (int)GCRenderFlags.gcrfWorkingSetOthers) > 0)
                bWorkingSetOthers = true;

            // Transition fill takes precedence. Production-state fill is chosen only when the
            // transition flag is off and any of the five state flags is set, so the two fields are
            // never both true.
            if ((nRenderOptions & (int)GCRenderFlags.gcrfTransition) > 0)
            {
                m_bLastRendererFilledWithTransition = true;
            }
            else if ((nRenderOptions & (int)GCRenderFlags.gcrfNoneState) > 0 ||
                (nRenderOptions & (int)GCRenderFlags.gcrfCompleteState) > 0 ||
                (nRenderOptions & (int)GCRenderFlags.gcrfSummaryState) > 0 ||
                (nRenderOptions & (int)GCRenderFlags.gcrfSkeletalState) > 0 ||
                (nRenderOptions & (int)GCRenderFlags.gcrfSparseState) > 0)
            {
                m_bLastRendererFilledWithProductionState = true;
            }

            if ((nRenderOptions & (int)GCRenderFlags.gcrfCacheValidWarehouse) > 0)
                bCacheValidWarehouse = true;
            if ((nRenderOptions & (int)GCRenderFlags.gcrfCacheInvalidWarehouseValidClient) > 0)
                bCacheInvalidWarehouseValidClient = true;


            // The type count comes from the cached order, which also sets the blocks used by
            // GetIndex below.
            IGCEntityTypesCollection iEntTypes = iGCLayer.SupportedEntityTypes;
            int nNumEntityTypes = GenerateEntityTypesArray(iGCLayer);
            // A layer without graphic entity types yields an empty array.
            if (nNumEntityTypes == 0)
                return new GCSymbologyDefinition[0] ;
            // Sized for the full variation space (14976) per type. The real count per type is far
            // smaller and is trimmed at the end.
            GCSymbologyDefinition[] iSystemSymbologyForRendering_Tmp1 = new GCSymbologyDefinition[MAX_NUM_RENDER_VARIATIONS * nNumEntityTypes];

            int nIndex = 0;

            foreach (IGCEntityType iEntType in iEntTypes)
            {
                if (iEntType.BaseGraphicType != GCBaseGraphicType.gcbasegraphicNone)
                {
                    bool bSurface = false, bText = false, bPoint = false;

                    // Overlay and surface types are treated alike. The flags decide the point
                    // branch, the text style override and the surface stipple in production mode.
                    if (iEntType.BaseGraphicType == GCBaseGraphicType.gcbasegraphicOverlay ||
                        iEntType.BaseGraphicType == GCBaseGraphicType.gcbasegraphicSurface)
                        bSurface = true;
                    else if (iEntType.BaseGraphicType == GCBaseGraphicType.gcbasegraphicText)
                        bText = true;
                    else if (iEntType.BaseGraphicType == GCBaseGraphicType.gcbasegraphicPoint)
                        bPoint = true;

                    // Step fills are skipped for a type that has no checklist definitions for the
                    // environment class; the nNumStepIndices test below uses this.
                    using (IGCChecklistDefinitionsCollection iChecklistDefs = iEntType.FindChecklistDefinitionsByEnvironmentClassID(m_nEnvClassID))
                    {
                        if (iChecklistDefs == null || iChecklistDefs.Count == 0)
                            bClassificationLock = true;
                        else
                            bClassificationLock = false;
                    }

                    // Block start for this type; for position 3 that is 3 × 16384 = 49152.
                    int nIndexID = GetIndex(iEntType.ID);
                    int nBase = nIndexID * RENDER_ID_INCREMENT;

                    // A type with no symbology in the scheme produces no entries, although its
                    // block number is still taken.
                    GCSymbologyDefinition iSysSymFillForRendering = m_iColorScheme.GetEntityTypeSymbology(iEntType.ID, m_nEnvClassID) as GCSymbologyDefinition;
                    if (iSysSymFillForRendering != null)
                    {
                        // nColor 0 covers all lock, cache and working-set variations. Values 1 to
                        // 3 are highlights with a single variation at each of those levels.
                        for (int nColor = 0; nColor < NUM_COLOR_INDICES; nColor++)
                        {
                            if (iSysSymFillForRendering == null)
                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition();
                            else
                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iSysSymFillForRendering);

                            // Highlight passes start from the system highlight symbology instead
                            // of the type's own.
                            if (nColor == SELECT_INDEX)
                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_SELECT);
                            else if (nColor == WORKING_SET_INDEX)
                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WORKING_SET);
                            else if (nColor == NAMED_QUEUE_INDEX)
                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_NAMED_QUEUE);

                            // Parent definition for the working-set level; later slots with no
                            // override copy it.
                            GCSymbologyDefinition iColorDef = iSystemSymbologyForRendering_Tmp1[nIndex];

                            // Highlights collapse the working-set, lock and cache loops to one
                            // pass, which matches the SUB_RENDER_VARIATIONS layout (transition ×
                            // step only).
                            int nNumWSOIndices = NUM_WS_OTHERS_INDICES;
                            if (nColor != 0)
                                nNumWSOIndices = 1;

                            // Point types have no cache level and use a character index in place
                            // of the step. Each type gives 2 × 6 × 2 × 64 = 1536 entries for
                            // nColor 0 plus 3 × 128 for highlights.
                            if (bPoint)
                            {
                                for (int nWS = 0; nWS < nNumWSOIndices; nWS++)
                                {
                                    // The slot at nIndex is still filled from the level above only
                                    // on the first inner pass. From then on nIndex has moved to an
                                    // empty slot, and the null check fills it from the parent
                                    // unless an override applies.
                                    if (nColor == 0 && nWS == WORKING_SET_OTHERS_INDEX)
                                    {
                                        if (bWorkingSetOthers != false)
                                            iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WORKING_SET_OTHERS);
                                    }

                                    if (iSystemSymbologyForRendering_Tmp1[nIndex] == null)
                                        iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iColorDef);
                                    GCSymbologyDefinition iWSODef = iSystemSymbologyForRendering_Tmp1[nIndex];

                                    int nNumLockIndices = NUM_LOCK_INDICES;
                                    if (nColor != 0)
                                        nNumLockIndices = 1;

                                    // The lock overrides run only for nColor 0, and each needs its
                                    // render flag. Combined indices 4 and 5 fall back to the
                                    // annotation lock symbology when the write or read lock flag
                                    // is off.
                                    for (int nLock = 0; nLock < nNumLockIndices; nLock++)
                                    {
                                        if (nColor == 0)
                                        {
                                            if (nLock == WRITE_LOCK_INDEX && bWriteLock != false)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WRITE_LOCK);
                                            else if (nLock == READ_LOCK_INDEX && bReadLock != false)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_READ_LOCK);
                                            else if (nLock == ANNO_LOCK_INDEX && bAnnotationLock != false)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_ANNOTATION_LOCK);
                                            else if (nLock == WRITE_ANNO_LOCK_INDEX)
                                            {
                                                if (bWriteLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WRITE_LOCK);
                                                else if (bAnnotationLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_ANNOTATION_LOCK);
                                            }
                                            else if (nLock == READ_ANNO_LOCK_INDEX)
                                            {
                                                if (bReadLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_READ_LOCK);
                                                else if (bAnnotationLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_ANNOTATION_LOCK);
                                            }
                                        }

                                        if (iSystemSymbologyForRendering_Tmp1[nIndex] == null)
                                            iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iWSODef);

                                        // Points use only transition 0 and the painted-last state,
                                        // never the full set of transition styles.
                                        GCSymbologyDefinition iTSDef = null;
                                        int nNumTransitionIndices = 2;

                                        for (int nTransition = 0; nTransition < nNumTransitionIndices; nTransition++)
                                        {
                                            // nTSForPaint is the transition digit written into
                                            // RenderValue. For the second pass it becomes the
                                            // painted-last state's numeric value, not 1.
                                            int nTSForPaint = nTransition;
                                            if (nTransition == 0)
                                            {
                                                iTSDef = iSystemSymbologyForRendering_Tmp1[nIndex];
                                            }
                                            else if (nTransition == 1)
                                            {
                                                nTSForPaint = (int)GCTransitionState.gctsHasBeenPaintedLastState;
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iTSDef);
                                            }

                                            GCSymbologyDefinition iCharDef = null;
                                            // Emits 64 entries, one per character index, under
                                            // each transition.
                                            for (int nChar = 0; nChar < CHARACTER_INDICES; nChar++)
                                            {
                                                // Character 0 keeps the slot's own style. iCharDef
                                                // is copied before the painted-last color change, so
                                                // the other characters start from the unmodified
                                                // colors.
                                                if (nChar == 0)
                                                {
                                                    iCharDef = new GCSymbologyDefinition(iSystemSymbologyForRendering_Tmp1[nIndex]);

                                                    if (nTSForPaint == (int)GCTransitionState.gctsHasBeenPaintedLastState && nColor == 0)
                                                    {
                                                        // In the painted-last state, nColor 0 entries get
                                                        // line and fill color 0xFF; highlights keep their
                                                        // colors.
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].LineColor = 0xFF;
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].FillColor = 0xFF;
                                                    }

                                                    iCharDef.Style = 0/*NONE*/;
                                                }
                                                else
                                                {
                                                    // Characters 1 to 63 are fresh copies with style 1
                                                    // (stipple), and each one repeats the painted-last
                                                    // color change.
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iCharDef);

                                                    if (nTSForPaint == (int)GCTransitionState.gctsHasBeenPaintedLastState && nColor == 0)
                                                    {
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].LineColor = 0xFF;
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].FillColor = 0xFF;
                                                    }

                                                    iSystemSymbologyForRendering_Tmp1[nIndex].Style = 1/*STIPPLE*/;
                                                }

                                                // Records the character position on the entry; the
                                                // same number is the low digit of RenderValue.
                                                iSystemSymbologyForRendering_Tmp1[nIndex].Index = nChar;

                                                // Point render values have no cache term. For
                                                // example, block 1, nWS 1, nLock 2, transition digit
                                                // 0, character 5 gives 16384 + 6912 + 2304 + 5 =
                                                // 25605.
                                                if (nColor == 0)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex].RenderValue = nBase + nWS * WS_OTHERS_INCREMENT + nLock * LOCK_INCREMENT + nTSForPaint * TRANSITION_INCREMENT + nChar;
                                                else
                                                    iSystemSymbologyForRendering_Tmp1[nIndex].RenderValue = nBase + BASE_RENDER_VARIATIONS + ((nColor - 1) * SUB_RENDER_VARIATIONS) + nTSForPaint * TRANSITION_INCREMENT + nChar;

                                                nIndex++;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-point types walk all five digits. For nColor 0 that is 36 ×
                                // T × S entries, where T is 6 with transition fill and 2
                                // otherwise, and S is explained at nNumStepIndices.
                                for (int nWS = 0; nWS < nNumWSOIndices; nWS++)
                                {
                                    if (nColor == 0 && nWS == WORKING_SET_OTHERS_INDEX)
                                    {
                                        if (bWorkingSetOthers != false)
                                            iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WORKING_SET_OTHERS);
                                    }

                                    if (iSystemSymbologyForRendering_Tmp1[nIndex] == null)
                                        iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iColorDef);
                                    GCSymbologyDefinition iWSODef = iSystemSymbologyForRendering_Tmp1[nIndex];

                                    int nNumLockIndices = NUM_LOCK_INDICES;
                                    if (nColor != 0)
                                        nNumLockIndices = 1;

                                    for (int nLock = 0; nLock < nNumLockIndices; nLock++)
                                    {
                                        if (nColor == 0)
                                        {
                                            if (nLock == WRITE_LOCK_INDEX && bWriteLock != false)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WRITE_LOCK);
                                            else if (nLock == READ_LOCK_INDEX && bReadLock != false)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_READ_LOCK);
                                            else if (nLock == ANNO_LOCK_INDEX && bAnnotationLock != false)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_ANNOTATION_LOCK);
                                            else if (nLock == WRITE_ANNO_LOCK_INDEX)
                                            {
                                                if (bWriteLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_WRITE_LOCK);
                                                else if (bAnnotationLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_ANNOTATION_LOCK);
                                            }
                                            else if (nLock == READ_ANNO_LOCK_INDEX)
                                            {
                                                if (bReadLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_READ_LOCK);                                            
                                                else if (bAnnotationLock)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_ANNOTATION_LOCK);
                                            }
                                        }

                                        if (iSystemSymbologyForRendering_Tmp1[nIndex] == null)
                                            iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iWSODef);
                                        GCSymbologyDefinition iLockDef = iSystemSymbologyForRendering_Tmp1[nIndex];

                                        int nNumCacheIndices = NUM_CACHE_INDICES;
                                        if (nColor != 0)
                                            nNumCacheIndices = 1;

                                        // Cache overrides apply only to nColor 0. Index 1 needs
                                        // the valid-warehouse flag and index 2 the
                                        // invalid-warehouse-valid-client flag; index 0 keeps the
                                        // lock-level definition.
                                        for (int nCache = 0; nCache < nNumCacheIndices; nCache++)
                                        {
                                            if (nColor == 0)
                                            {
                                                if (nCache == CACHE_VALID_WH_INDEX && bCacheValidWarehouse != false)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_CACHE_VALID_WH);
                                                else if (nCache == CACHE_INVALID_WH_VALID_LOCAL_INDEX)
                                                {
                                                    if (bCacheInvalidWarehouseValidClient)
                                                        iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(m_Sym_CACHE_INVALID_WH_VALID_LOCAL);
                                                }
                                            }

                                            if (iSystemSymbologyForRendering_Tmp1[nIndex] == null)
                                                iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iLockDef);
                                            // Parent definition for the transition level.
                                            GCSymbologyDefinition iCacheDef = iSystemSymbologyForRendering_Tmp1[nIndex];

                                            GCSymbologyDefinition iTSDef = null;
                                            // All six transition styles are built only in
                                            // transition mode. Otherwise two are built: transition
                                            // 0 and the painted-last state.
                                            int nNumTransitionIndices = NUM_TRANSITION_INDICES;
                                            if (!m_bLastRendererFilledWithTransition)
                                                nNumTransitionIndices = 2;

                                            for (int nTransition = 0; nTransition < nNumTransitionIndices; nTransition++)
                                            {
                                                int nTSForPaint = nTransition;
                                                if (nTransition == 0)
                                                {
                                                    // Transition 0 has no style (0) in pure
                                                    // production-state mode and stipple (1) in every
                                                    // other mode.
                                                    if (!m_bLastRendererFilledWithTransition && m_bLastRendererFilledWithProductionState)
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].Style = 0/*NONE*/;
                                                    else
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].Style = 1/*STIPPLE*/;

                                                    iTSDef = iSystemSymbologyForRendering_Tmp1[nIndex];
                                                }
                                                else if (nTransition == (int)GCTransitionState.gctsHasBeenPaintedLastState || !m_bLastRendererFilledWithTransition)
                                                {
                                                    nTSForPaint = (int)GCTransitionState.gctsHasBeenPaintedLastState;
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iTSDef);
                                                    iSystemSymbologyForRendering_Tmp1[nIndex].Style = 0/*NONE*/;
                                                }
                                                else
                                                {
                                                    // In transition mode the remaining transitions take
                                                    // their fill style from m_BaseSymFillDefs, and
                                                    // nTSForPaint keeps nTransition as the digit.
                                                    iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iTSDef);

                                                    if (m_bLastRendererFilledWithTransition)
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].Style = m_BaseSymFillDefs[nTransition].Style;
                                                    else if (m_bLastRendererFilledWithProductionState)
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].Style = 0/*NONE*/;
                                                }

                                                // Text types always keep the entity type's own
                                                // style, overriding the transition choice.
                                                if (bText)
                                                    iSystemSymbologyForRendering_Tmp1[nIndex].Style = iSysSymFillForRendering.Style;

                                                GCSymbologyDefinition iPSDef = null;
                                                // The 64 step entries exist only in production-state
                                                // mode, for a type with checklist definitions, in a
                                                // state other than painted-last. Otherwise S = 1, so
                                                // production mode gives 64 + 1 = 65 entries per
                                                // cache slot.
                                                int nNumStepIndices = NUM_STEP_INDICES;
                                                if (!m_bLastRendererFilledWithProductionState ||
                                                    bClassificationLock || nTSForPaint == (int)GCTransitionState.gctsHasBeenPaintedLastState)
                                                    nNumStepIndices = 1;

                                                for (int nStep = 0; nStep < nNumStepIndices; nStep++)
                                                {
                                                    // Step 0 is the no-step entry. iPSDef is copied
                                                    // before its fill is changed, so steps 1 to 63 start
                                                    // from the unchanged definition.
                                                    if (nStep == 0)
                                                    {
                                                        iPSDef = new GCSymbologyDefinition(iSystemSymbologyForRendering_Tmp1[nIndex]);

                                                        if (nTSForPaint == (int)GCTransitionState.gctsHasBeenPaintedLastState)
                                                        {
                                                            // The painted-last state gets fill color 0xFF.
                                                            iSystemSymbologyForRendering_Tmp1[nIndex].FillColor = 0xFF;
                                                        }
                                                        else if (m_bLastRendererFilledWithProductionState && !m_bLastRendererFilledWithTransition)
                                                        {
                                                            // In production mode the no-step entry gets fill 0,
                                                            // and surfaces get style 1.
                                                            iSystemSymbologyForRendering_Tmp1[nIndex].FillColor = 0;
                                                            if (bSurface)
                                                                iSystemSymbologyForRendering_Tmp1[nIndex].Style = 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Steps 1 to 63 take their fill from m_StepColors at
                                                        // the same position. GetBaseRendererIndices relies
                                                        // on this when it adds the step ID's table position.
                                                        iSystemSymbologyForRendering_Tmp1[nIndex] = new GCSymbologyDefinition(iPSDef);

                                                        if (nTSForPaint == (int)GCTransitionState.gctsHasBeenPaintedLastState)
                                                        {
                                                            iSystemSymbologyForRendering_Tmp1[nIndex].FillColor = 0xFF;
                                                        }
                                                        else if (m_bLastRendererFilledWithProductionState)
                                                            iSystemSymbologyForRendering_Tmp1[nIndex].FillColor = m_StepColors[nStep];
                                                    }

                                                    // Non-point value, for example block 2, no working
                                                    // set of others, write lock (1), cache 1, transition
                                                    // 0, step 7: 32768 + 1152 + 384 + 7 = 34311. For a
                                                    // highlight, nColor 2 at transition 0 and step 0
                                                    // gives 32768 + 13824 + 384 = 46976.
                                                    if (nColor == 0)
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].RenderValue = nBase + nWS * WS_OTHERS_INCREMENT + nLock * LOCK_INCREMENT + nCache * CACHE_INCREMENT + nTSForPaint * TRANSITION_INCREMENT + nStep;
                                                    else
                                                        iSystemSymbologyForRendering_Tmp1[nIndex].RenderValue = nBase + BASE_RENDER_VARIATIONS + ((nColor - 1) * SUB_RENDER_VARIATIONS) + nTSForPaint * TRANSITION_INCREMENT + nStep;

                                                    nIndex++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The entries were written into slots 0 to nIndex - 1 with no gaps, so the first
            // nIndex slots are copied into an exact-size array.
            if (nIndex != iSystemSymbologyForRendering_Tmp1.Length)
            {
                GCSymbologyDefinition[] iSystemSymbologyForRendering = new GCSymbologyDefinition[nIndex];

                int c = 0;
                foreach (GCSymbologyDefinition iSym in iSystemSymbologyForRendering_Tmp1)
                {
                    iSystemSymbologyForRendering[c] = iSym;
                    c++;

                    if (c == nIndex)
                        break;
                }

                return iSystemSymbologyForRendering;
            }
            else
                return iSystemSymbologyForRendering_Tmp1;
        }

        /// <summary>
        /// Names the field for the options recorded by the last GetSymbologyArray call. Before any
        /// such call the recorded values are 0 and false.
        /// </summary>
        public string RendererField()
        {
            return RendererField(m_nLastRenderOptions, m_nLastUserFilter, m_bLastRendererFilledWithTransition, m_bLastRendererFilledWithProductionState);
        }

        /// <summary>
        /// Composes "CUR_", a user-filter tag, then a fill tag. For example, the others filter with
        /// transition fill gives "CUR_O_TS", and the all-users filter with no fill gives
        /// "CUR_A_NF".
        /// </summary>
        public string RendererField(int nRenderFlags, int nUserFilter, bool bTransitionFilled, bool bProductionStateFilled)
        {
            string strReturn = "CUR_";
            // A user filter that is neither others nor all, including 0, gets "C_".
            if (nUserFilter == (int)GCRenderFlags.gcrfUserFilterOthers)
                strReturn += "O_";
            else if (nUserFilter == (int)GCRenderFlags.gcrfUserFilterAll)
                strReturn += "A_";
            else
                strReturn += "C_";

            if (bTransitionFilled)
            {
                strReturn += "TS";
            }
            else if (bProductionStateFilled)
            {
                // When several state flags are set, the first match in this order wins. "CS"
                // covers the complete-state flag and any production mode with none of the four
                // flags checked here.
                if ((nRenderFlags & (int)GCRenderFlags.gcrfSummaryState) > 0)
                    strReturn += "IP";
                else if ((nRenderFlags & (int)GCRenderFlags.gcrfSkeletalState) > 0)
                    strReturn += "SS";
                else if ((nRenderFlags & (int)GCRenderFlags.gcrfSparseState) > 0)
                    strReturn += "SP";
                else if ((nRenderFlags & (int)GCRenderFlags.gcrfNoneState) > 0)
                    strReturn += "NS";
                else
                    strReturn += "CS";
            }
            else
                strReturn += "NF";

            return strReturn;
        }

        /// <summary>
        /// Convenience overload that takes the graphic type and ID from the layer and discards the
        /// selected flag and the name.
        /// </summary>
        public void GetBaseRendererIndices(ref int[] nBaseIndices, IGCEntity iGCEntity, IGCLayer iGCLayer)
        {
            bool bPutInQueueAsAdministration;
            string strDSSEntName;

            GetBaseRendererIndices(ref nBaseIndices, iGCEntity, iGCLayer.BaseGraphicType, iGCLayer.ID, iGCLayer, out bPutInQueueAsAdministration, out strDSSEntName);
        }

        /// <summary>
        /// Maps a cache state to its digit offset: valid on warehouse gives 1 × 384, invalid
        /// warehouse with a valid client gives 2 × 384 = 768, and any other value, including -1 for
        /// none, gives 0.
        /// </summary>
        private int ApplyCache(int nMachineCache)
        {
            int nReturn = 0;
            if (nMachineCache == (int)GCETWorkingSetManagement.gcetwsmCacheValidOnWarehouse)
                nReturn += CACHE_INCREMENT;
            else if (nMachineCache == (int)GCETWorkingSetManagement.gcetwsmCacheInvalidWarehouseValidClient)
                nReturn += CACHE_INVALID_WH_VALID_LOCAL_INDEX * CACHE_INCREMENT;
            return nReturn;
        }

        /// <summary>
        /// Maps lock flags to a lock offset, with write taking priority over read. Annotation plus
        /// write gives 4 × 1152 = 4608, annotation plus read gives 5760, annotation alone 3456,
        /// write 1152, read 2304, none 0.
        /// </summary>
        private int ApplyLock(bool bAnnotationLock, bool bWriteLock, bool bReadLock)
        {
            int nReturn = 0;
            if (bAnnotationLock)
            {
                if (bWriteLock)
                    nReturn += WRITE_ANNO_LOCK_INDEX * LOCK_INCREMENT;
                else if (bReadLock)
                    nReturn += READ_ANNO_LOCK_INDEX * LOCK_INCREMENT;
                else
                    nReturn += ANNO_LOCK_INDEX * LOCK_INCREMENT;
            }
            else if (bWriteLock)
                nReturn += LOCK_INCREMENT;
            else if (bReadLock)
                nReturn += READ_LOCK_INDEX * LOCK_INCREMENT;
            return nReturn;
        }

        /// <summary>
        /// Fills nBaseIndices[0..20] with the render values for one entity: seven for the current
        /// state, seven for the production ("standard") state and seven for the merged transition
        /// view. nBaseIndices must already hold at least 21 elements. It also returns the selected
        /// flag and the entity name.
        /// </summary>
        public void GetBaseRendererIndices(ref int[] nBaseIndices, IGCEntity iGCEntity, GCBaseGraphicType baseGraphicType, int nLayerID, IGCLayer iGCLayer, out bool bSelected, out string strName)
        {
            bool bPutInQueueAsOther = false;
            bool bLockWriteCurrent = false;
            bool bLockWriteStandard = false;
            bool bLockReadCurrent = false;
            bool bLockReadStandard = false;
            bool bLockAnnotation = false;

            bSelected = false;
            GCTransitionState nCurrStates;
            GCTransitionState nCurrTransitionState = 0;
            GCTransitionState nCurrTransitionStateSpecialForRenderer = 0;
            int nEntityTypeID, nStatusValuesA, nStatusValuesB, nStatusValuesC, nStatusValuesD;
            int nCurrentCache, nStandardCache;
            int nCurrentStep0, nCurrentStep1, nCurrentStep2, nCurrentStep3, nCurrentStep4;
            int nStandardStep0, nStandardStep1, nStandardStep2, nStandardStep3, nStandardStep4;

            // One call yields the name, four packed status words and the entity type ID, all
            // resolved for the current environment class.
            iGCEntity.GetStatusValuesEncoded(GCStatusValues.gcStatusEntityNameEnvClsEncoded,
                                                                                m_nEnvClassID,
                                                                                m_Creds,
                                                                                out strName,
                                                                                out nStatusValuesA,
                                                                                out nStatusValuesB,
                                                                                out nStatusValuesC,
                                                                                out nStatusValuesD,
                                                                                out nEntityTypeID);

            // Word A bit flags: 0x01 and 0x02 write locks (current, standard), 0x04 and 0x08 read
            // locks, 0x10 annotation lock, 0x20 selected, 0x40 queued by another user.
            bLockWriteCurrent = (nStatusValuesA & 0x01) == 0x01;
            bLockWriteStandard = (nStatusValuesA & 0x02) == 0x02;
            bLockReadCurrent = (nStatusValuesA & 0x04) == 0x04;
            bLockReadStandard = (nStatusValuesA & 0x08) == 0x08;
            bLockAnnotation = (nStatusValuesA & 0x10) == 0x10;
            bSelected = (nStatusValuesA & 0x20) == 0x20;
            bPutInQueueAsOther = (nStatusValuesA & 0x40) == 0x40;

            // Word B: the low four bits hold the transition state. Bits 8-15 and 16-23 hold the
            // current and standard cache states plus one, so a stored 0 becomes -1.
            nCurrStates = (GCTransitionState)(nStatusValuesB & 0x0F);
            nCurrentCache = ((nStatusValuesB & 0xFF00) >> 8) - 1; //could be -1 if none
            nStandardCache = ((nStatusValuesB & 0x00FF0000) >> 16) - 1;  //could be -1 if none

            // Words C and D each pack five 6-bit step IDs (0 to 63), and current and standard
            // fields alternate. C holds current1, standard1, current0, standard0, current2; D
            // holds standard2, current3, standard3, current4, standard4.
            nCurrentStep1 = nStatusValuesC & 0x3F;
            nStandardStep1 = (nStatusValuesC >> 6) & 0x3F;
            nCurrentStep0 = (nStatusValuesC >> 12) & 0x3F;
            nStandardStep0 = (nStatusValuesC >> 18) & 0x3F;
            nCurrentStep2 = (nStatusValuesC >> 24) & 0x3F;

            nStandardStep2 = nStatusValuesD & 0x3F;
            nCurrentStep3 = (nStatusValuesD >> 6) & 0x3F;
            nStandardStep3 = (nStatusValuesD >> 12) & 0x3F;
            nCurrentStep4 = (nStatusValuesD >> 18) & 0x3F;
            nStandardStep4 = (nStatusValuesD >> 24) & 0x3F;

            // Brings the entity type order up to date for this layer, so the block number matches
            // the one GetSymbologyArray used.
            GenerateEntityTypesArray(nLayerID, iGCLayer);
            int nEntTypeIndex = GetIndex(nEntityTypeID);
            int nBase = nEntTypeIndex * RENDER_ID_INCREMENT;

            // The working-set-of-others digit applies to all three groups, because it is added
            // before the bases split.
            if (bPutInQueueAsOther)
                nBase += WS_OTHERS_INCREMENT;

            // In the painted-last state, that state is the transition digit for every slot.
            // Otherwise the digit is 0 for slots 0-5 of each group, and a point also drops its
            // decoded state to 0.
            if (nCurrStates == GCTransitionState.gctsHasBeenPaintedLastState)
            {
                nCurrTransitionState = nCurrStates;
                nCurrTransitionStateSpecialForRenderer = nCurrStates;
            }
            else if (baseGraphicType == GCBaseGraphicType.gcbasegraphicPoint)
                nCurrStates = 0;

            // Three bases share the block and working-set digit but add different lock and cache
            // digits.
            int nTmpBaseColor = nBase, nTmpBaseColorProductionState = nBase, nBaseColorTransitionState = nBase;

            // The current group uses the current locks and cache; points skip the cache digit
            // because their entries have none.
            nTmpBaseColor += ApplyLock(bLockAnnotation, bLockWriteCurrent, bLockReadCurrent);
            if (baseGraphicType != GCBaseGraphicType.gcbasegraphicPoint)
                nTmpBaseColor += ApplyCache(nCurrentCache);

            // The production group uses the standard locks and cache.
            nTmpBaseColorProductionState += ApplyLock(bLockAnnotation, bLockWriteStandard, bLockReadStandard);
            if (baseGraphicType != GCBaseGraphicType.gcbasegraphicPoint)
                nTmpBaseColorProductionState += ApplyCache(nStandardCache);

            // The transition group ORs current and standard locks. Its cache becomes
            // valid-on-warehouse if either side has that state, and otherwise
            // invalid-warehouse-valid-client if either side has any cache state.
            nBaseColorTransitionState += ApplyLock(bLockAnnotation, bLockWriteCurrent || bLockWriteStandard, bLockReadCurrent || bLockReadStandard);
            if ((nCurrentCache > -1 || nStandardCache > -1) && baseGraphicType != GCBaseGraphicType.gcbasegraphicPoint)
            {
                if (nCurrentCache == (int)GCETWorkingSetManagement.gcetwsmCacheValidOnWarehouse ||
                    nStandardCache == (int)GCETWorkingSetManagement.gcetwsmCacheValidOnWarehouse)
                    nBaseColorTransitionState += ApplyCache((int)GCETWorkingSetManagement.gcetwsmCacheValidOnWarehouse);
                else
                    nBaseColorTransitionState += ApplyCache((int)GCETWorkingSetManagement.gcetwsmCacheInvalidWarehouseValidClient);
            }

            // A point's seven slots in each group all get the same value: base + character index +
            // state × 64.
            if (baseGraphicType == GCBaseGraphicType.gcbasegraphicPoint)
            {
                IGCPoint graphic = iGCEntity.Graphic as IGCPoint;
                int nFontLookup = -1;
                if (graphic != null)
                {
                    // A negative font lookup, or a graphic that is not an IGCPoint, leaves
                    // character 0.
                    nFontLookup = graphic.FontLookup;
                    if (nFontLookup >= 0)
                    {
                        nTmpBaseColor += nFontLookup;

                        nTmpBaseColorProductionState += nFontLookup;

                        nBaseColorTransitionState += nFontLookup;
                    }
                }

                nTmpBaseColor += ((int)nCurrStates) * TRANSITION_INCREMENT;
                nBaseIndices[5] = nTmpBaseColor;
                nBaseIndices[6] = nTmpBaseColor;
                nBaseIndices[0] = nTmpBaseColor;
                nBaseIndices[1] = nTmpBaseColor;
                nBaseIndices[2] = nTmpBaseColor;
                nBaseIndices[3] = nTmpBaseColor;
                nBaseIndices[4] = nTmpBaseColor;

                nTmpBaseColorProductionState += ((int)nCurrStates) * TRANSITION_INCREMENT;
                nBaseIndices[12] = nTmpBaseColorProductionState;
                nBaseIndices[13] = nTmpBaseColorProductionState;
                nBaseIndices[7] = nTmpBaseColorProductionState;
                nBaseIndices[8] = nTmpBaseColorProductionState;
                nBaseIndices[9] = nTmpBaseColorProductionState;
                nBaseIndices[10] = nTmpBaseColorProductionState;
                nBaseIndices[11] = nTmpBaseColorProductionState;

                nBaseColorTransitionState += ((int)nCurrStates) * TRANSITION_INCREMENT;
                nBaseIndices[19] = nBaseColorTransitionState;
                nBaseIndices[20] = nBaseColorTransitionState;
                nBaseIndices[14] = nBaseColorTransitionState;
                nBaseIndices[15] = nBaseColorTransitionState;
                nBaseIndices[16] = nBaseColorTransitionState;
                nBaseIndices[17] = nBaseColorTransitionState;
                nBaseIndices[18] = nBaseColorTransitionState;

                return;
            }

            // In each non-point group, slot 5 uses the painted-last digit or 0, and slot 6 uses
            // the decoded state. Slots 0-4 start at the renderer digit and may get a step added
            // below.
            nBaseIndices[5] = nTmpBaseColor + ((int)nCurrTransitionState) * TRANSITION_INCREMENT;
            nBaseIndices[6] = nTmpBaseColor + ((int)nCurrStates) * TRANSITION_INCREMENT;
            nTmpBaseColor += ((int)nCurrTransitionStateSpecialForRenderer) * TRANSITION_INCREMENT;
            nBaseIndices[0] = nTmpBaseColor;
            nBaseIndices[1] = nTmpBaseColor;
            nBaseIndices[2] = nTmpBaseColor;
            nBaseIndices[3] = nTmpBaseColor;
            nBaseIndices[4] = nTmpBaseColor;

            nBaseIndices[12] = nTmpBaseColorProductionState + ((int)nCurrTransitionState) * TRANSITION_INCREMENT;
            nBaseIndices[13] = nTmpBaseColorProductionState + ((int)nCurrStates) * TRANSITION_INCREMENT;
            nTmpBaseColorProductionState += ((int)nCurrTransitionStateSpecialForRenderer) * TRANSITION_INCREMENT;
            nBaseIndices[7] = nTmpBaseColorProductionState;
            nBaseIndices[8] = nTmpBaseColorProductionState;
            nBaseIndices[9] = nTmpBaseColorProductionState;
            nBaseIndices[10] = nTmpBaseColorProductionState;
            nBaseIndices[11] = nTmpBaseColorProductionState;

            nBaseIndices[19] = nBaseColorTransitionState + ((int)nCurrTransitionState) * TRANSITION_INCREMENT;
            nBaseIndices[20] = nBaseColorTransitionState + ((int)nCurrStates) * TRANSITION_INCREMENT;
            nBaseColorTransitionState += ((int)nCurrTransitionStateSpecialForRenderer) * TRANSITION_INCREMENT;
            nBaseIndices[14] = nBaseColorTransitionState;
            nBaseIndices[15] = nBaseColorTransitionState;
            nBaseIndices[16] = nBaseColorTransitionState;
            nBaseIndices[17] = nBaseColorTransitionState;
            nBaseIndices[18] = nBaseColorTransitionState;

            // Step digits are added only outside the painted-last state, because GetSymbologyArray
            // builds just the no-step entry for that state.
            if (nCurrTransitionStateSpecialForRenderer != GCTransitionState.gctsHasBeenPaintedLastState)
            {
                // The step digit is the step ID's position in m_StepColorIDs, which is the step
                // index GetSymbologyArray used. For example, block 1 with a current write lock, no
                // cache offset, state 0 and a step ID at position 5 gives 16384 + 1152 + 5 =
                // 17541.
                if (nCurrentStep0 > 0)
                    nBaseIndices[0] = nTmpBaseColor + System.Array.IndexOf(m_StepColorIDs, nCurrentStep0);
                if (nCurrentStep1 > 0)
                    nBaseIndices[1] = nTmpBaseColor + System.Array.IndexOf(m_StepColorIDs, nCurrentStep1);
                if (nCurrentStep2 > 0)
                    nBaseIndices[2] = nTmpBaseColor + System.Array.IndexOf(m_StepColorIDs, nCurrentStep2);
                if (nCurrentStep3 > 0)
                    nBaseIndices[3] = nTmpBaseColor + System.Array.IndexOf(m_StepColorIDs, nCurrentStep3);
                if (nCurrentStep4 > 0)
                    nBaseIndices[4] = nTmpBaseColor + System.Array.IndexOf(m_StepColorIDs, nCurrentStep4);

                // The production group reads the standard step IDs.
                if (nStandardStep0 > 0)
                    nBaseIndices[7] = nTmpBaseColorProductionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep0);
                if (nStandardStep1 > 0)
                    nBaseIndices[8] = nTmpBaseColorProductionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep1);
                if (nStandardStep2 > 0)
                    nBaseIndices[9] = nTmpBaseColorProductionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep2);
                if (nStandardStep3 > 0)
                    nBaseIndices[10] = nTmpBaseColorProductionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep3);
                if (nStandardStep4 > 0)
                    nBaseIndices[11] = nTmpBaseColorProductionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep4);

                // The transition group takes each current step ID when it is nonzero and otherwise
                // the standard one.
                if (nCurrentStep0 > 0)
                    nBaseIndices[14] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nCurrentStep0);
                else if (nStandardStep0 > 0)
                    nBaseIndices[14] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep0);
                if (nCurrentStep1 > 0)
                    nBaseIndices[15] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nCurrentStep1);
                else if (nStandardStep1 > 0)
                    nBaseIndices[15] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep1);
                if (nCurrentStep2 > 0)
                    nBaseIndices[16] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nCurrentStep2);
                else if (nStandardStep2 > 0)
                    nBaseIndices[16] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep2);
                if (nCurrentStep3 > 0)
                    nBaseIndices[17] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nCurrentStep3);
                else if (nStandardStep3 > 0)
                    nBaseIndices[17] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep3);
                if (nCurrentStep4 > 0)
                    nBaseIndices[18] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nCurrentStep4);
                else if (nStandardStep4 > 0)
                    nBaseIndices[18] = nBaseColorTransitionState + System.Array.IndexOf(m_StepColorIDs, nStandardStep4);
            }
        }

        /// <summary>
        /// Copies base render values into nCurrentIndices, which must be at least as long as
        /// nBaseIndices. When queue flags are set, each value moves into the highlight tail of its
        /// block. Selected wins over working set, and working set over named queue.
        /// </summary>
        public void GetCurrentRendererIndices(int[] nBaseIndices, ref int[] nCurrentIndices, int nQueueTypesBitwiseOR)
        {
            int nNumIndices = nBaseIndices.Length;
            for (int idx = 0; idx < nNumIndices; idx++)
            {
                if (nQueueTypesBitwiseOR == 0)
                    nCurrentIndices[idx] = nBaseIndices[idx];
                else
                {
                    // Keeps only the transition and step digits. For example, 41283 in block 2
                    // gives 41283 & 0x3FFF = 8515, and 8515 % 384 = 67 (transition 1, step 3).
                    int nIndex = (nBaseIndices[idx] & 0x3FFF) % (SUB_RENDER_VARIATIONS);

                    // Selected adds 13824, working set adds 13824 + 384, and named queue adds
                    // 13824 + 768, matching nColor 1 to 3 in GetSymbologyArray. With other nonzero
                    // flags only, the value keeps the bare 0-383 remainder.
                    if ((nQueueTypesBitwiseOR & (int)QueueTypesBitwiseOR.btorSelected) == (int)QueueTypesBitwiseOR.btorSelected)
                        nIndex = BASE_RENDER_VARIATIONS + nIndex;
                    else if ((nQueueTypesBitwiseOR & (int)QueueTypesBitwiseOR.btorWorkingSet) == (int)QueueTypesBitwiseOR.btorWorkingSet)
                        nIndex = BASE_RENDER_VARIATIONS + nIndex + SUB_RENDER_VARIATIONS;
                    else if ((nQueueTypesBitwiseOR & (int)QueueTypesBitwiseOR.btorNamedQueue) == (int)QueueTypesBitwiseOR.btorNamedQueue)
                        nIndex = BASE_RENDER_VARIATIONS + nIndex + (2 * SUB_RENDER_VARIATIONS);

                    // Puts the block back. Continuing the example, 32768 + 13824 + 67 = 46659 for
                    // a selected entity.
                    nCurrentIndices[idx] = (int)(nBaseIndices[idx] & 0xFFFFC000) + nIndex;
                }
            }
        }

        /// <summary>
        /// Write-only.
        /// </summary>
        public int EnvironmentID { set { m_nEnvID = value; } }
        /// <summary>
        /// Write-only. Used by GetSymbologyArray and GetBaseRendererIndices, so set it before
        /// calling them.
        /// </summary>
        public int EnvironmentClassID { set { m_nEnvClassID = value; } }

        /// <summary>
        /// Credentials passed to the status value lookup; replacing them affects later
        /// GetBaseRendererIndices calls.
        /// </summary>
        public IGCCredentials Credentials
        {
            get { return m_Creds; }
            set { m_Creds = value; }
        }
    }
}
