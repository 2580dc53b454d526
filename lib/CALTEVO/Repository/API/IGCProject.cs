namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Project
	/// </summary>
	public interface IGCProject
	{
		int ID {get;}
		IGCLayersCollection Layers {get;}
		IGCGeoTransformsCollection GeoTransforms {get;}
		IGCEntity FindEntityByID(int nLayerID, int nEntityID);
	}
}
