using System;

namespace CALTEVO.Repository.API
{
	public enum GCBaseGraphicType
	{
		POINT = 0,
		LINE = 1,
		POLYGON = 2,
		RASTER = 3,
		NONGRAPHIC = 4,
		GRAPHICS = 5,
	}

	public enum GCChecklistStatus
	{
		NOT_STARTED = 0,
		IN_PROGRESS = 1,
		COMPLETE = 2,
		EXCEPTION = 3,
		SUSPENDED = 4,
		PENDING = 5,
	}

	public enum GCChecklistStepType
	{
		NORMAL = 0,
		GROUPING = 1,
	}

	public enum GCCommandStatus
	{
		RUNNING = 0,
		FAILED = 1,
		PENDING = 2,
		DONE = 3,
		SUCCESS = 4,
		NO_PREV_CMD_STATUS = 5,
	}

	[Flags]
	public enum GCCommandType
	{
		IC = 0,
		XC = 1,
	}

	public enum GCCoordinateSystemDataFormat
	{
		MAP_OBJECTS_PRJ = 0,
	}

	public enum GCEntityChangeFlags
	{
		ALL = 2147483647,
		ALLBUTGRAPHIC = 2147483645,
		CHECKLIST = 1,
		GRAPHIC = 2,
	}

	public enum GCEntityLockAction
	{
		NONE = 0,
		WRITE_LOCK = 1,
		WRITE_UNLOCK = 2,
		READ_LOCK = 3,
		READ_UNLOCK = 4,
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
	public enum GCLinkedEntityActions
	{
		None = 0,
		Cache = 1,
		Delete = 2,
	}

	public enum GCLocalCoordinateSystemAdjustmentType
	{
		NONE = 0,
		TSR = 1,
	}

	public enum GCMenuType
	{
		TOP_LEVEL = 0,
		SUB = 1,
		COMMAND = 2,
		SEPARATOR = 3,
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
	}

	public enum GCProcessMenuCommandResults
	{
		FAILED = 0,
		DONE = 1,
		CALL_GET_COMMAND_STATE = 2,
		ALREADY_PROCESSING_COMMAND = 3,
		NO_PERMISSION = 4,
	}

	public enum GCQueueType
	{
		SELECTION = 1,
		WORKING_SET = 2,
		NAMED = 4,
		TEMPORARY = 8,
	}

	[Flags]
	public enum GCStatusValues
	{
		SELECTED = 1,
		WRITE_LOCK = 2,
		ANNOTATION_LOCK = 4,
		INACTIVE = 8,
		READ_LOCK = 16,
	}

	public enum GCSystemFillSymbology
	{
		NONE = 0,
		CREATED = 1,
		INITIALIZED = 2,
		IN_PROGRESS = 3,
		COMPLETE = 4,
		EXCEPTION = 5,
	}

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
	}

	public enum GCVersion
	{
		CURRENT_MAJOR_VERSION = 3,
		CURRENT_MINOR_VERSION = 1,
		CURRENT_BUILD_VERSION = 17,
		CURRENT_FIX_VERSION = 0,
	}

	public enum GCVerticalCoordinateSystemType
	{
		UNSPECIFIED = 0,
		ELLIPSOID = 1,
		ORTHOMETRIC = 2,
		CUSTOM = 3,
		TWODIMENSIONAL = 4,
	}
}
