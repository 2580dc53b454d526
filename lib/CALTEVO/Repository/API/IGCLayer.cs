namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Layer
	/// </summary>
	public interface IGCLayer
	{
		int ID {get;}
		GCBaseGraphicType BaseGraphicType {get;}
		IGCCoordinateSystem CoordinateSystem {get;}
		IGCEntityTypesCollection SupportedEntityTypes {get;}
		IGCEntitiesCollection Entities {get;}
		IGCEntity GetEntity(int nIndex, out int nEntityID);
		IGCEntity CreateEntity(int nEntityTypeID, IGCCredentials iGCCredentials);
		void FireNotification(GCEvent gcEvent, int nSessionID, int nSessionIDToExclude);
	}
}
