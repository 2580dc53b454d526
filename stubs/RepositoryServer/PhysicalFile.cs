// Repository server stand-in (stubs/RepositoryServer): IGCPhysicalFile, a file of an entity and where its copies are.
using System;
using System.IO;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A file of an entity: its type, whether the repository owns it on disk (DeleteFileFromDisk) and its locations.
	/// Relative paths of the data file are taken from the folder the stand-in is started in.
	/// </summary>
	public class PhysicalFile : ServerObject, IGCPhysicalFile
	{
		private XmlElement m_xml;
		private PhysicalFileLocationsCollection m_locations;

		public PhysicalFile(XmlElement e)
		{
			m_xml = e;
			m_locations = new PhysicalFileLocationsCollection(this);
			foreach (XmlElement eLocation in e.SelectNodes("Location"))
			{
				PhysicalFileLocation location = new PhysicalFileLocation(Path.GetFullPath(RepositoryData.Text(eLocation, "Path", "")),
					RepositoryData.Bool(eLocation, "Original", false), RepositoryData.Bool(eLocation, "Warehouse", false),
					false, RepositoryData.Bool(eLocation, "Valid", true));
				location.m_strMachine = RepositoryData.Text(eLocation, "Machine", null);
				m_locations.m_items.Add(location);
			}
		}

		public GCPhysicalFileType Type
		{
			get { return (GCPhysicalFileType)RepositoryData.Enum(m_xml, "Type", typeof(GCPhysicalFileType), GCPhysicalFileType.LAS); }
		}

		public bool DeleteFileFromDisk
		{
			get { return RepositoryData.Bool(m_xml, "DeleteFileFromDisk", true); }
		}

		public IGCPhysicalFileLocationsCollection Locations
		{
			get { return m_locations; }
		}
	}
}
