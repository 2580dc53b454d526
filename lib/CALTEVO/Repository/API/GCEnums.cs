/*
 * Defines the integer codes the repository API uses for graphics, checklists, commands, entity
 * changes and locks, events, queues, symbology, physical file kinds and version parts. Many enums
 * add alias members that are set equal to a primary member, so several names share one integer and
 * compare equal. Converting such a value back to text with Enum.ToString may give any of its
 * names. Some enums use single-bit values such as 1, 2 and 4 that combine with |, and the rest are
 * consecutive codes.
 */
using System;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Every spelling here maps to one of seven values; for example, eArea, Polygon and POLYGON are
	/// all 2.
	/// </summary>
	public enum GCBaseGraphicType
	{
		POINT = 0,
		LINE = 1,
		POLYGON = 2,
		RASTER = 3,
		NONGRAPHIC = 4,
		GRAPHICS = 5,
		Point = POINT,
		ePoint = POINT,
		gcbasegraphicPoint = POINT,
		Polyline = LINE,
		eLine = LINE,
		Polygon = POLYGON,
		eArea = POLYGON,
		gcbasegraphicSurface = RASTER,
		gcbasegraphicNone = NONGRAPHIC,
		gcbasegraphicOverlay = GRAPHICS,
		/// <summary>
		/// eAnnotation and its alias gcbasegraphicText sit at 6, past the 0–5 run of the first
		/// members, so a range check of 0 to 5 leaves annotations out.
		/// </summary>
		eAnnotation = 6,
		gcbasegraphicText = eAnnotation,
	}

	/// <summary>
	/// CHECKLIST_REFRESHED equals PENDING (5), and both Failed and eGCCS_INVALID equal EXCEPTION
	/// (3), so a stored value cannot tell which of those names was used.
	/// </summary>
	public enum GCChecklistStatus
	{
		NOT_STARTED = 0,
		IN_PROGRESS = 1,
		COMPLETE = 2,
		EXCEPTION = 3,
		SUSPENDED = 4,
		PENDING = 5,
		GCCL_NOT_STARTED = NOT_STARTED,
		GCCL_IN_PROGRESS = IN_PROGRESS,
		InProcess = IN_PROGRESS,
		GCCL_COMPLETE = COMPLETE,
		Completed = COMPLETE,
		eGCCS_COMPLETE = COMPLETE,
		GCCL_EXCEPTION = EXCEPTION,
		Failed = EXCEPTION,
		eGCCS_INVALID = EXCEPTION,
		GCCL_SUSPENDED = SUSPENDED,
		GCCL_PENDING = PENDING,
		CHECKLIST_REFRESHED = PENDING,
	}

	public enum GCChecklistStepType
	{
		NORMAL = 0,
		GROUPING = 1,
	}

	/// <summary>
	/// GCCS_LAUNCHED aliases RUNNING, which is 0, so default(GCCommandStatus) and an unset field
	/// both read as RUNNING.
	/// </summary>
	public enum GCCommandStatus
	{
		RUNNING = 0,
		FAILED = 1,
		PENDING = 2,
		DONE = 3,
		SUCCESS = 4,
		NO_PREV_CMD_STATUS = 5,
		GCCS_LAUNCHED = RUNNING,
	}

	/// <summary>
	/// IC is 0 and so carries no bit: XC | IC is just XC (1), and HasFlag(IC) returns true for
	/// every value.
	/// </summary>
	[Flags]
	public enum GCCommandType
	{
		IC = 0,
		XC = 1,
		GCCT_SILENT = XC,
	}

	public enum GCCoordinateSystemDataFormat
	{
		MAP_OBJECTS_PRJ = 0,
		MapObjects = MAP_OBJECTS_PRJ,
	}

	/// <summary>
	/// ALL is int.MaxValue, with all 31 low bits set. ALLBUTGRAPHIC is ALL minus 2, which is ALL
	/// with the GRAPHIC bit cleared, so ALLBUTGRAPHIC &amp; GRAPHIC is 0 while ALLBUTGRAPHIC &amp;
	/// CHECKLIST is 1.
	/// </summary>
	public enum GCEntityChangeFlags
	{
		ALL = 2147483647,
		ALLBUTGRAPHIC = 2147483645,
		CHECKLIST = 1,
		GRAPHIC = 2,
		Everything = ALL,
		GCENTITY_CHANGE_ALL = ALL,
	}

	public enum GCEntityLockAction
	{
		NONE = 0,
		WRITE_LOCK = 1,
		WRITE_UNLOCK = 2,
		READ_LOCK = 3,
		READ_UNLOCK = 4,
		nothing = NONE,
		eLockNone = NONE,
		lock_specific = WRITE_LOCK,
		unlock_specific = WRITE_UNLOCK,
		lock_notify = READ_LOCK,
		unlock_notify = READ_UNLOCK,
	}

	public enum GCEvent
	{
		EnvironmentChanged = 0,
		CommandTableChanged = 1,
		EntitySymbologyDefinitionChanged = 2,
		TypeDefinitionChanged = 3,
		ChecklistDefinitionChanged = 4,
		ProjectDeleted = 5,
		ProjectAdded = 6,
		ProjectChanged = 7,
		LayerDeleted = 8,
		LayerAdded = 9,
		LayerChanged = 10,
		LayerProcessingStatusChanged = 11,
		LayerGeoTransformChanged = 12,
		EntityDeleted = 13,
		EntityAdded = 14,
		EntityChanged = 15,
		EntitiesChanged = 16,
		EntitiesDeleted = 17,
		QueueDeleted = 18,
		QueueAdded = 19,
		QueueChanged = 20,
		UnlockEntity = 21,
		/// <summary>
		/// gceUndefined is -1, outside the 0–21 range of the event codes.
		/// </summary>
		gceUndefined = -1,
		eGCDBLayerPropertyChanged = LayerChanged,
		/// <summary>
		/// EntityListChanged and gceEntitiesRelationsChanged both equal EntitiesChanged (16), so a
		/// switch can name only one of the three as a case label, because the others would be
		/// duplicate constants.
		/// </summary>
		EntityListChanged = EntitiesChanged,
		gceEntitiesRelationsChanged = EntitiesChanged,
	}

	[Flags]
	public enum GCFillStyle
	{
		SolidFill = 0,
		TransparentFill = 1,
		HorizontalFill = 2,
		VerticalFill = 3,
		UpwardDiagonalFill = 4,
		DownwardDiagonalFill = 5,
		CrossFill = 6,
		DiagonalCrossFill = 7,
		LightGrayFill = 8,
		GrayFill = 9,
		DarkGrayFill = 10,
	}

	public enum GCLinkType
	{
		ONE_TO_MANY = 0,
		ONE_TO_ONE = 1,
	}

	[Flags]
	public enum GCLinkActions
	{
		None = 0,
		Cache = 1,
		Delete = 2,
		/// <summary>
		/// PropagateCacheActions equals Cache (1), and Cache | Delete gives 3.
		/// </summary>
		PropagateCacheActions = Cache,
	}

	public enum GCLocalCoordinateSystemAdjustmentType
	{
		NONE = 0,
		TSR = 1,
		TranslateScaleRotate = TSR,
	}

	public enum GCMenuType
	{
		TOP_LEVEL = 0,
		SUB = 1,
		COMMAND = 2,
		SEPARATOR = 3,
		MenuBar = TOP_LEVEL,
		Menu = SUB,
		MenuItem = COMMAND,
		MenuSeparator = SEPARATOR,
	}

	public enum GCMissingParameterAction
	{
		Ignore = 0,
		Warning = 1,
		Error = 2,
	}

	public enum GCParameterSource
	{
		None = 0,
		Direct = 1,
		Link = 2,
	}

	public enum GCParameterType
	{
		PhysicalFile = 0,
		ExtendedInfoField = 1,
	}

	public enum GCPhysicalFileType
	{
		LAS = 0,
		DGN = 1,
		PRIMARY_RASTER = 2,
		PRIMARY_GRAPHICS = 3,
		LEFT_RASTER = 4,
		RIGHT_RASTER = 5,
		FEATURE = 6,
		AUXILIARY = 7,
		RASTER = 8,
		HISTOGRAM_INTENSITY = 9,
		HISTOGRAM_ELEVATION = 10,
		SBET = 11,
		TERRASCAN_TRAJECTORY = 12,
		CLASSMAP = 13,
		SOURCEIDMAP = 14,
		ORIGINAL_RASTER = 15,
		HISTOGRAM_RGB = 16,
		METADATA = 17,
		LPS_RRD = 18,
		LPS_AUX = 19,
		ELEVATION = 20,
		LPS_MOP = 21,
		COORDINATE_SYSTEM = 22,
		/// <summary>
		/// eMetadataFile and ePRJFile alias the existing codes 17 and 22, while eFGDCFile,
		/// eWORLDFile and eStatisticsFile continue past COORDINATE_SYSTEM at 23, 24 and 25.
		/// </summary>
		eMetadataFile = METADATA,
		ePRJFile = COORDINATE_SYSTEM,
		eFGDCFile = 23,
		eWORLDFile = 24,
		eStatisticsFile = 25,
	}

	public enum GCProcessMenuCommandResults
	{
		/// <summary>
		/// FAILED is 0, so default(GCProcessMenuCommandResults) reads as FAILED.
		/// </summary>
		FAILED = 0,
		DONE = 1,
		CALL_GET_COMMAND_STATE = 2,
		ALREADY_PROCESSING_COMMAND = 3,
		NO_PERMISSION = 4,
	}

	/// <summary>
	/// No member is 0, so default(GCQueueType) has no name. The members are single bits (1, 2, 4,
	/// 8), and the four aliases all equal TEMPORARY.
	/// </summary>
	public enum GCQueueType
	{
		SELECTION = 1,
		WORKING_SET = 2,
		NAMED = 4,
		TEMPORARY = 8,
		Temporary = TEMPORARY,
		eCacheRemoval = TEMPORARY,
		GCQT_CHECKLIST_PROCESSING = TEMPORARY,
		GCQUEUE_TYPE_LOCAL = TEMPORARY,
	}

	/// <summary>
	/// Each member is a distinct bit from 1 to 128, so one status can hold several at once; for
	/// example, SELECTED | READ_LOCK is 17, and HasFlag(READ_LOCK) is true for it.
	/// </summary>
	[Flags]
	public enum GCStatusValues
	{
		SELECTED = 1,
		WRITE_LOCK = 2,
		ANNOTATION_LOCK = 4,
		INACTIVE = 8,
		READ_LOCK = 16,
		GCSTATUS_WRITE_LOCK = WRITE_LOCK,
		ProcessNow = 32,
		eRelease = 64,
		gcStatusEntityNameEnvClsEncoded = 128,
	}

	/// <summary>
	/// Values 0–5 line up name for name with GCTransitionState, so a cast through int maps one to
	/// the other; for example, GCTransitionState.IN_PROGRESS (3) becomes IN_PROGRESS here.
	/// </summary>
	public enum GCSystemFillSymbology
	{
		NONE = 0,
		CREATED = 1,
		INITIALIZED = 2,
		IN_PROGRESS = 3,
		COMPLETE = 4,
		EXCEPTION = 5,
		gcsysfillAS = NONE,
		gcsysfillOlive = CREATED,
		gcsysfillPierced = INITIALIZED,
		gcsysfillPlatform = IN_PROGRESS,
		gcsysfillStrips = COMPLETE,
		gcsysfillBlue = EXCEPTION,
	}

	/// <summary>
	/// Codes start at 1, so default(GCSystemSymbology) has no name. The numbers differ from
	/// GCStatusValues: WRITE_LOCK is 4 here but 2 there.
	/// </summary>
	public enum GCSystemSymbology
	{
		SELECT = 1,
		WORKING_SET = 2,
		WORKING_SET_OTHERS = 3,
		WRITE_LOCK = 4,
		READ_LOCK = 5,
		NAMED_QUEUE = 6,
		ANNOTATION_LOCK = 7,
		CACHE_VALID_WH = 8,
		CACHE_INVALID_WH_VALID_LOCAL = 9,
		CACHE_INVALID_WH_INVALID_LOCAL = 10,
		gcsysfillSelectedEntities = SELECT,
		gcsysfillWorkingSetEntities = WORKING_SET,
		gcsysfillWorkingSetOtherUsers = WORKING_SET_OTHERS,
		gcsysfillEntitiesLockedforWrite = WRITE_LOCK,
		gcsysfillEntitiesLockedforRead = READ_LOCK,
		gcsysfillSelectedNamedQueueEntities = NAMED_QUEUE,
		gcsysfillEntitiesLockedAnnotations = ANNOTATION_LOCK,
		gcsysfillCacheValidOnWarehouse = CACHE_VALID_WH,
		gcsysfillCacheValidLocal = CACHE_INVALID_WH_VALID_LOCAL,
		gcsysfillCacheInvalidWarehouseInvalidLocal = CACHE_INVALID_WH_INVALID_LOCAL,
	}

	public enum GCTaskStatus
	{
		PENDING = 0,
		IN_PROGRESS = 1,
		COMPLETE = 2,
		EXCEPTION = 3,
		TERMINATED = 4,
	}

	public enum GCTransitionState
	{
		NONE = 0,
		CREATED = 1,
		INITIALIZED = 2,
		IN_PROGRESS = 3,
		COMPLETE = 4,
		EXCEPTION = 5,
		eGCTS_PROCESS_WAITING = INITIALIZED,
		eGCTS_PROCESSING_COMPLETE = COMPLETE,
		eGCTS_PROCESSING_ERROR = EXCEPTION,
		/// <summary>
		/// gctsHasBeenPaintedLastState and eGCTS_PROCESSING_ERROR both equal EXCEPTION (5).
		/// </summary>
		gctsHasBeenPaintedLastState = EXCEPTION,
	}

	/// <summary>
	/// Each member holds one part of the version number rather than a state. Casting gives 3, 1, 17
	/// and 0 for major, minor, build and fix, and every shorter name aliases one of those four.
	/// </summary>
	public enum GCVersion
	{
		CURRENT_MAJOR_VERSION = 3,
		CURRENT_MINOR_VERSION = 1,
		CURRENT_BUILD_VERSION = 17,
		CURRENT_FIX_VERSION = 0,
		MAJOR = CURRENT_MAJOR_VERSION,
		MajorVersion = CURRENT_MAJOR_VERSION,
		MINOR = CURRENT_MINOR_VERSION,
		MinorVersion = CURRENT_MINOR_VERSION,
		BUILD = CURRENT_BUILD_VERSION,
		GCBuildVersion = CURRENT_BUILD_VERSION,
		REVISION = CURRENT_FIX_VERSION,
		GCFixVersion = CURRENT_FIX_VERSION,
	}

	public enum GCVerticalCoordinateSystemType
	{
		UNSPECIFIED = 0,
		ELLIPSOID = 1,
		ORTHOMETRIC = 2,
		CUSTOM = 3,
		TWODIMENSIONAL = 4,
		/// <summary>
		/// Aliases group names onto single codes: Geoid and Orthometric equal ORTHOMETRIC (2), LPS
		/// and UserFile equal CUSTOM (3), and True equals TWODIMENSIONAL (4).
		/// </summary>
		Unknown = UNSPECIFIED,
		Ellipsoidal = ELLIPSOID,
		Orthometric = ORTHOMETRIC,
		Geoid = ORTHOMETRIC,
		LPS = CUSTOM,
		UserFile = CUSTOM,
		True = TWODIMENSIONAL,
	}
}
