using System;
using System.Collections;
using System.IO;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository
{
	namespace Shared
	{
	    /// <summary>
	    /// Utilitity class for getting files associated with an entity without
	    /// having to know about entity versions and having extra smarts about
	    /// checking the cache, etc.
	    /// </summary>
	    public class GCFileUtility
	    {
	        private static string m_strMachineName = System.Environment.MachineName;
		
		/// <summary>
		/// Construction is simple...
		/// </summary>
		public GCFileUtility()
		{
		}

		
		/// <summary>
		/// Get the warehouse file from a specific GCEntity and mark it as valid.
		/// </summary>
		/// <param name="e">Entity in which to find the file.</param>
		/// <param name="type">Type of file to look for on an entity.</param>
		/// <param name="bMarkAsValid">If true, the warehouse file will be marked as valid before being returned.</param>
		public static string GetWarehouseFileForEntity( IGCEntity e, GCPhysicalFileType type, bool bMarkAsValid )
		{
		    string strWarehouseFile = "";
		    IGCPhysicalFilesCollection files = e.PhysicalFiles.FindByType( type );
		    if (0 < files.Count)
		    {
		        IGCPhysicalFile file = files[0];
				
		        foreach (IGCPhysicalFileLocation location in file.Locations)
		        {
		            if (location.Warehouse)
		            {
		                strWarehouseFile = location.FullPath;
		                break;
		            }
		        }
				
		        if (bMarkAsValid)
		        {
		            if (strWarehouseFile != "")
		            {
		                file.Locations.MarkAsValid( strWarehouseFile, true );
		            }
		        }
		    }
		    files.Dispose();
		    return strWarehouseFile;
		}
		
		/// <summary>
		/// Get the best files in the cache from a specific GCEntity and mark it as valid.
		/// </summary>
		/// <param name="e">Entity in which to find the file.</param>
		/// <param name="type">Type of file to look for on an entity.</param>
        /// <param name="strFiles">Array containing the file paths to be returned.</param>
        /// <param name="strMessage">The message pertaining to the choice of the returned file to be displayed at a later time.  Can be null or empty.</param>
        public static void GetBestFilesForEntity( IGCEntity e, GCPhysicalFileType type, out string[] strFiles, out string strMessage, out string strErrorMessage )
        {
            strMessage = "";
            strErrorMessage = "";

            IGCPhysicalFilesCollection allPhysFiles = e.PhysicalFiles;
            if (allPhysFiles == null || allPhysFiles.Count == 0)
            {
                strFiles = new string[0];
                strErrorMessage = "No physical files.";
                return;
            }

            IGCPhysicalFilesCollection physFilesByType = allPhysFiles.FindByType(type);
            if (physFilesByType.Count == 0)
            {
                physFilesByType.Dispose();
                strFiles = new string[0];
                strErrorMessage = "No physical files of type " + type.ToString();
                return;
            }

            int nNumTypes = physFilesByType.Count;
            strFiles = new string[nNumTypes];

            int nCurType = 0;
            string strFileMessage, strFileErrorMessage;
            foreach (IGCPhysicalFile file in physFilesByType)
            {
                strFiles[nCurType++] = GetBestFileForEntity(m_strMachineName, e, type, allPhysFiles, file, out strFileMessage, out strFileErrorMessage);
                strMessage += strFileMessage;
                strErrorMessage += strFileErrorMessage;
            }

            physFilesByType.Dispose();
        }

        /// <summary>
        /// Get the best files in the cache from a specific GCEntity and mark it as valid.
        /// </summary>
        /// <param name="e">Entity in which to find the file.</param>
        /// <param name="strFiles">Array containing the file paths to be returned.</param>
        /// <param name="fileTypes">Array containing the file types to be returned.</param>
        /// <param name="nIndices">Array containing the file indices to be returned.</param>
        /// <param name="strMessage">The message pertaining to the choice of the returned file to be displayed at a later time.  Can be null or empty.</param>
        public static void GetBestFilesForEntity( IGCEntity e, out string[] strFiles, out GCPhysicalFileType[] fileTypes, out int[] nIndices, out string strMessage, out string strErrorMessage )
        {
            strMessage = "";
            strErrorMessage = "";

            IGCPhysicalFilesCollection allPhysFiles = e.PhysicalFiles;
            if (allPhysFiles == null || allPhysFiles.Count == 0)
            {
                strFiles = new string[0];
                fileTypes = new GCPhysicalFileType[0];
                nIndices = new int[0];
                strErrorMessage = "No physical files.";
                return;
            }

            int nTotalNumFiles = allPhysFiles.Count;
            strFiles = new string[nTotalNumFiles];
            fileTypes = new GCPhysicalFileType[nTotalNumFiles];
            nIndices = new int[nTotalNumFiles];

            int nFileCount = 0;
            Hashtable typeMap = new Hashtable();
            string strFileMessage, strFileErrorMessage;
           foreach(IGCPhysicalFile file in allPhysFiles)
            {
                fileTypes[nFileCount] = file.Type;
                if (!typeMap.ContainsKey(fileTypes[nFileCount]))
                {
                    typeMap.Add(fileTypes[nFileCount],0);
                }
                else
                {
                    typeMap[fileTypes[nFileCount]] = (int)typeMap[fileTypes[nFileCount]] + 1;
                }
                nIndices[nFileCount] = (int)typeMap[fileTypes[nFileCount]];
                
                strFiles[nFileCount] = GetBestFileForEntity(m_strMachineName, e, fileTypes[nFileCount], allPhysFiles, file, out strFileMessage, out strFileErrorMessage);
                strMessage += strFileMessage;
                strErrorMessage += strFileErrorMessage;
                ++nFileCount;
            }
        }

        /// <summary>
        /// Get the best files in the cache from a specific GCEntity and mark it as valid.
        /// </summary>
        /// <param name="e">Entity in which to find the file.</param>
        /// <param name="type">Type of file to look for on an entity.</param>
        /// <param name="strMessage">The message pertaining to the choice of the returned file to be displayed at a later time.  Can be null or empty.</param>
        public static string GetBestFileForEntity(IGCEntity e, GCPhysicalFileType type, out string strMessage, out string strErrorMessage)
        {
            return GetBestFileForEntity(m_strMachineName, e, type, out strMessage, out strErrorMessage);
        }

		/// <summary>
		/// Get the best files in the cache from a specific GCEntity and mark it as valid.
		/// </summary>
		/// <param name="e">Entity in which to find the file.</param>
		/// <param name="type">Type of file to look for on an entity.</param>
        /// <param name="strMessage">The message pertaining to the choice of the returned file to be displayed at a later time.  Can be null or empty.</param>
		public static string GetBestFileForEntity( string strMachine, IGCEntity e, GCPhysicalFileType type, out string strMessage, out string strErrorMessage )
		{
            strMessage = "";
            strErrorMessage = "";

			IGCPhysicalFilesCollection allPhysFiles = e.PhysicalFiles;
            if (allPhysFiles == null || allPhysFiles.Count == 0)
            {
                strErrorMessage = "No physical files.";
                return "";
            }
			
			IGCPhysicalFilesCollection physFilesByType = allPhysFiles.FindByType( type );
            if (physFilesByType.Count == 0)
            {
                physFilesByType.Dispose();
                strErrorMessage = "No physical files of type " + type.ToString();
                return "";
            }

            IGCPhysicalFile physFileOfType = physFilesByType[0];
            string strResult = GetBestFileForEntity(strMachine, e, type, allPhysFiles, physFileOfType, out strMessage, out strErrorMessage);

            physFilesByType.Dispose();

            return strResult;
        }

        /// <summary>
        /// Get the best files in the cache from a specific GCEntity and mark it as valid.
        /// </summary>
        /// <param name="e">Entity in which to find the file.</param>
        /// <param name="type">Type of file to look for on an entity.</param>
        /// <param name="strMessage">The message pertaining to the choice of the returned file to be displayed at a later time.  Can be null or empty.</param>
        private static string GetBestFileForEntity(string strMachine, IGCEntity e, GCPhysicalFileType type, IGCPhysicalFilesCollection allPhysFiles, IGCPhysicalFile physFileOfType, out string strMessage, out string strErrorMessage)
		{
            strMessage = "";
            strErrorMessage = "";

            string strCachedFile = "";
            string strWarehouseFile = "";
            bool bMarkedAsValid = false;
            bool bSetWarehouse = false;
            string strValidFile = "";

			foreach (IGCPhysicalFileLocation location in physFileOfType.Locations)
			{
				if (location.Valid)
				{
					if (String.Compare(location.Machine, strMachine, true) == 0)
					{
						strCachedFile = location.FullPath;
						break;
					}
					else
					{
						if (location.Warehouse)
						{
							strCachedFile = location.FullPath;
							strValidFile = strCachedFile;
							bSetWarehouse = true;
						}
						else
						{
							if (strCachedFile == "")
							{
								strCachedFile = location.FullPath;
							}
						}
					}
				}
				else
				{
					if (strCachedFile != "")
					{
						if (String.Compare(location.Machine, strMachine, true) == 0)
						{
							strWarehouseFile = location.FullPath;
							if (!location.Warehouse)
							{
								break;
							}
							else
							{
								strValidFile = strWarehouseFile;
								break;
							}
						}
						else
						{
							if (location.Warehouse)
							{
								strWarehouseFile = location.FullPath;
								strValidFile = strWarehouseFile;
							}
						}
					}
				}
			}

            if (strWarehouseFile != "" && strCachedFile != "" && strValidFile != "")
            {
                if (bSetWarehouse == false)
                {
                    // Update the warehouse file from the cached file
                    bool bUpdate = true;
                    if (String.Compare(strCachedFile, strValidFile, true) != 0)
                    {
                        if (System.IO.File.Exists(strCachedFile))
                        {
                            try
                            {
                                System.IO.File.Copy(strCachedFile, strValidFile, true);
                                strMessage = strMessage + "Updated warehouse file '" + strValidFile + "' from cached file '" + strCachedFile + "'" + System.Environment.NewLine;
                            }
                            catch (Exception x)
                            {
                                bUpdate = false;
                                strErrorMessage = strErrorMessage + "Error trying to update warehouse file '" + strValidFile + "' from cached file '" + strCachedFile + "'.  " + x.Message + System.Environment.NewLine;
                            }
                        }
                        else
                        {
                            bUpdate = false;
                            strErrorMessage = strErrorMessage + "Error trying to update warehouse file '" + strValidFile + "' from cached file '" + strCachedFile + "'.  File does not exist." + System.Environment.NewLine;
                        }
                    }

                    if (bUpdate)
                    {
                        bSetWarehouse = true;
                        if (physFileOfType.Locations.MarkAsValid(strValidFile, false))
                        {
                            bMarkedAsValid = true;
                        }
                    }
                    else
                    {
                        strWarehouseFile = "";
                    }
                }

                if (String.Compare(strWarehouseFile, strValidFile, true) != 0)
                {
                    if (bSetWarehouse)
                    {
                        bool bUpdate = true;
                        if (System.IO.File.Exists(strValidFile))
                        {
                            try
                            {
                                System.IO.File.Copy(strValidFile, strWarehouseFile, true);
                                strMessage = strMessage + "Updated cache file '" + strWarehouseFile + "' from warehouse file '" + strValidFile + "'" + System.Environment.NewLine;
                            }
                            catch (Exception x)
                            {
                                bUpdate = false;
                                strErrorMessage = strErrorMessage + "Error trying to cache warehouse file '" + strWarehouseFile + "' from warehouse file '" + strValidFile + "'.  " + x.Message + System.Environment.NewLine;
                            }
                        }
                        else
                        {
                            bUpdate = false;
                            strErrorMessage = strErrorMessage + "Error trying to update cache file '" + strWarehouseFile + "' from warehouse file '" + strValidFile + "'.  File does not exist." + System.Environment.NewLine;
                        }

                        if (bUpdate)
                        {
                            if (physFileOfType.Locations.MarkAsValid(strWarehouseFile, false))
                            {
                                bMarkedAsValid = true;
                            }
                        }
                        else
                        {
                            strWarehouseFile = "";
                        }

                        if (bUpdate)
                        {
                            switch (type)
                            {
                                case GCPhysicalFileType.eFGDCFile:
                                case GCPhysicalFileType.eWORLDFile:
                                case GCPhysicalFileType.ePRJFile:
                                    // Update the sidecar files as well from the warehouse to the cache
                                    string strDir = Path.GetDirectoryName(strWarehouseFile);
                                    // Need to go find the other additional files
                                    foreach (IGCPhysicalFile otherFile in allPhysFiles)
                                    {
                                        if (otherFile.Type == GCPhysicalFileType.eStatisticsFile ||
                                            otherFile.Type == GCPhysicalFileType.eMetadataFile)
                                        {
                                            // Find the warehouse/valid and link files
                                            string strWarehouseSideFile = "";
                                            string strCacheSideFile = "";
                                            foreach (IGCPhysicalFileLocation loc in otherFile.Locations)
                                            {
                                                if (loc.Warehouse && loc.Valid)
                                                {
                                                    strWarehouseSideFile = loc.FullPath;
                                                }
                                                else
                                                {
                                                    if (loc.Warehouse == false && strCacheSideFile == "")
                                                    {
                                                        if (String.Compare(Path.GetDirectoryName(loc.FullPath), strDir, true) == 0)
                                                        {
                                                            strCacheSideFile = loc.FullPath;
                                                        }
                                                    }
                                                }
                                            }

                                            if (strWarehouseSideFile != "" && strCacheSideFile != "")
                                            {
                                                // Do the update
                                                bUpdate = true;
                                                if (System.IO.File.Exists(strWarehouseSideFile))
                                                {
                                                    try
                                                    {
                                                        System.IO.File.Copy(strWarehouseSideFile, strCacheSideFile, true);
                                                    }
                                                    catch
                                                    {
                                                        bUpdate = false;
                                                    }
                                                }
                                                else
                                                {
                                                    bUpdate = false;
                                                }

                                                if (bUpdate)
                                                {
                                                    if (otherFile.Locations.MarkAsValid(strCacheSideFile, false))
                                                    {
                                                        bMarkedAsValid = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }

                strCachedFile = strWarehouseFile;
            }

            if (bMarkedAsValid)
            {
                e.Write();
            }

            return strCachedFile;
        }   // end GetBestFileForEntity
    }
	}
}
