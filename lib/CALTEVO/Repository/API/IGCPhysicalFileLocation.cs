namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Location of a physical file
	/// </summary>
	public interface IGCPhysicalFileLocation
	{
		string FullPath {get;}
		string Machine {get;}
		bool Original {get;}
		bool Warehouse {get;}
		bool DispatchCache {get;}
		bool Valid {get;}
	}
}
