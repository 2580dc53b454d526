namespace CALTEVO.Repository.Shared
{
/// <summary>
/// Cache state of an entity's files on a machine (status value, -1 when there is no cache)
/// </summary>
public enum GCETWorkingSetManagement : int {
	gcetwsmCacheValidOnWarehouse				= 0,
	gcetwsmCacheInvalidWarehouseValidClient		= 1
} // GCETWorkingSetManagement
} // CALTEVO.Repository.Shared
