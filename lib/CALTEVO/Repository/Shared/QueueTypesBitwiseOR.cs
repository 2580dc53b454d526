using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
/// <summary>
/// Bits of the queues an entity is in (same values as GCQueueType)
/// </summary>
public enum QueueTypesBitwiseOR : int {
	btorSelected		= (int)GCQueueType.SELECTION,
	btorWorkingSet		= (int)GCQueueType.WORKING_SET,
	btorNamedQueue		= (int)GCQueueType.NAMED
} // QueueTypesBitwiseOR
} // CALTEVO.Repository.Shared
