namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Physical file of an entity
	/// </summary>
	public interface IGCPhysicalFile
	{
		GCPhysicalFileType Type {get;}
		bool DeleteFileFromDisk {get;}
		IGCPhysicalFileLocationsCollection Locations {get;}
	}
}
