// Repository server stand-in (stubs/RepositoryServer): IGCPhysicalFilesCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The physical files of an entity, or those of one type.
	/// </summary>
	public class PhysicalFilesCollection : ServerCollection, IGCPhysicalFilesCollection
	{
		public IGCPhysicalFile this[int index]
		{
			get { return (IGCPhysicalFile)m_items[index]; }
		}

		public IGCPhysicalFilesCollection FindByType(GCPhysicalFileType type)
		{
			PhysicalFilesCollection files = new PhysicalFilesCollection();
			foreach (PhysicalFile file in m_items)
			{
				if (file.Type == type)
				{
					files.m_items.Add(file);
				}
			}
			return files;
		}

		public void Dispose()
		{
		}
	}
}
