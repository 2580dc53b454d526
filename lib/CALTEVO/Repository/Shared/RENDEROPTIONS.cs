namespace CALTEVO.Repository.Shared 
{
/// <summary>
/// Description of Renderer Options, such as where to search for
/// possible render options, where to open a locked entity, etc.
/// </summary>
public enum RENDEROPTIONS : int {
	READ_LOCK              		= (1<<0),
	WRITE_LOCK             		= (1<<1),
	ANNOTATION_LOCK			= (1<<2),
	TRANSITION_STATE       		= (1<<3),
	OTHER_USERS_WORKING_SETS	= (1<<4),
	PRODUCTION_STATE_COMPLETE	= (1<<5),
	PRODUCTION_STATE_NEXT      	= (1<<6),
	PRODUCTION_STATE_IN_PROGRESS 	= (1<<7),
	PRODUCTION_STATE_SUSPENDED 	= (1<<8),
	/// <summary>
	/// Bit 11 comes after the cache bits 9 and 10; every member still has its own bit, so flags
	/// combine with bitwise OR.
	/// </summary>
	PRODUCTION_STATE_PENDING 	= (1<<11),
	CACHE_VALID_WH		  	= (1<<9),
	CACHE_VALID_LOCAL		= (1<<10)
} // RENDEROPTIONS
} // CALTEVO.Repository.Shared
