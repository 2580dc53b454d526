namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Horizontal Coordinate System
	/// </summary>
	public interface IGCHorizontalCoordinateSystem
	{
		GCCoordinateSystemDataFormat Format {get;}
		byte[] Data {get;}
	}
}
