// Repository server stand-in (stubs/RepositoryServer): IGCPhysicalFileLocationsCollection.
using System;
using System.IO;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The copies of a physical file: caches are added and removed, one or all marked valid.
	/// </summary>
	public class PhysicalFileLocationsCollection : ServerCollection, IGCPhysicalFileLocationsCollection
	{
		private PhysicalFile m_file;

		public PhysicalFileLocationsCollection(PhysicalFile file)
		{
			m_file = file;
		}

		public IGCPhysicalFileLocation Add(string strFullPath)
		{
			return Add(strFullPath, false);
		}

		public IGCPhysicalFileLocation AddDispatchCache(string strFullPath)
		{
			return Add(strFullPath, true);
		}

		/// <summary>
		/// Adds a cache location (not valid until marked so); a path already listed gives its location.
		/// </summary>
		private IGCPhysicalFileLocation Add(string strFullPath, bool bDispatchCache)
		{
			lock (m_items.SyncRoot)
			{
				PhysicalFileLocation location = Find(strFullPath);
				if (location == null)
				{
					location = new PhysicalFileLocation(strFullPath, false, false, bDispatchCache, false);
					m_items.Add(location);
				}
				return location;
			}
		}

		/// <summary>
		/// Removes a cache location; the cached file is deleted from disk when the repository owns the file.
		/// </summary>
		public void Remove(string strFullPath)
		{
			lock (m_items.SyncRoot)
			{
				PhysicalFileLocation location = Find(strFullPath);
				if (location == null || location.Original)
				{
					return;
				}
				m_items.Remove(location);
				if (m_file.DeleteFileFromDisk && File.Exists(strFullPath))
				{
					File.Delete(strFullPath);
				}
			}
		}

		public bool MarkAsValid(string strFullPath, bool bMarkOthersAsInvalid)
		{
			lock (m_items.SyncRoot)
			{
				PhysicalFileLocation valid = Find(strFullPath);
				if (valid == null)
				{
					return false;
				}
				foreach (PhysicalFileLocation location in m_items)
				{
					if (location == valid || bMarkOthersAsInvalid)
					{
						location.m_bValid = (location == valid);
					}
				}
				return true;
			}
		}

		public void MarkOriginalAsValid(bool bMarkOthersAsInvalid)
		{
			foreach (PhysicalFileLocation location in m_items)
			{
				if (location.Original)
				{
					MarkAsValid(location.FullPath, bMarkOthersAsInvalid);
				}
			}
		}

		private PhysicalFileLocation Find(string strFullPath)
		{
			foreach (PhysicalFileLocation location in m_items)
			{
				if (string.Compare(location.FullPath, strFullPath, true) == 0)
				{
					return location;
				}
			}
			return null;
		}
	}
}
