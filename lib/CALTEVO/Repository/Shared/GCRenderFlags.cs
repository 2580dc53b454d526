namespace CALTEVO.Repository.Shared
{
/// <summary>
/// Render options and user filters under the names the symbology uses
/// (same values as RENDEROPTIONS and USERFILTER)
/// </summary>
public enum GCRenderFlags : int {
	gcrfLocks							= (int)RENDEROPTIONS.WRITE_LOCK,
	gcrfReadLocks						= (int)RENDEROPTIONS.READ_LOCK,
	gcrfAnnotationLocks					= (int)RENDEROPTIONS.ANNOTATION_LOCK,
	gcrfTransition						= (int)RENDEROPTIONS.TRANSITION_STATE,
	gcrfWorkingSetOthers				= (int)RENDEROPTIONS.OTHER_USERS_WORKING_SETS,
	gcrfCompleteState					= (int)RENDEROPTIONS.PRODUCTION_STATE_COMPLETE,
	gcrfNoneState						= (int)RENDEROPTIONS.PRODUCTION_STATE_NEXT,
	gcrfSummaryState					= (int)RENDEROPTIONS.PRODUCTION_STATE_IN_PROGRESS,
	gcrfSkeletalState					= (int)RENDEROPTIONS.PRODUCTION_STATE_SUSPENDED,
	gcrfSparseState						= (int)RENDEROPTIONS.PRODUCTION_STATE_PENDING,
	gcrfCacheValidWarehouse				= (int)RENDEROPTIONS.CACHE_VALID_WH,
	gcrfCacheInvalidWarehouseValidClient	= (int)RENDEROPTIONS.CACHE_VALID_LOCAL,
	gcrfUserFilterOthers				= (int)USERFILTER.OTHER_USERS,
	gcrfUserFilterAll					= (int)USERFILTER.ALL_USERS
} // GCRenderFlags
} // CALTEVO.Repository.Shared
