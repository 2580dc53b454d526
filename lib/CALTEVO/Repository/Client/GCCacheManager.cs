/*
 * Creates, abandons or synchronizes cached copies of an entity's physical files, following
 * settings that callers set through the properties before calling Process. Process resolves the
 * cache folder, either the local one or the one read from the registry, and works out the
 * destination machine once. It then hands each entity, and optionally the entities reached through
 * links that propagate cache actions, to PerformCacheOperation. That method marks one checklist
 * step as in process, then copies, registers or removes file locations. It records the accumulated
 * log as the step's final status, clears the entity's process-now flag, writes the entity and adds
 * it to a temporary queue. The queue is created in the constructor, flushed as GUI change
 * notifications during and after Process, and deleted on Dispose.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
using CALTEVO.Repository.Client;
using QuaneRex;

namespace CALTEVO.Repository.Client
{
	/// <summary>
	/// Owns a temporary queue for its whole lifetime, so callers should Dispose it to have that
	/// queue deleted.
	/// </summary>
	public class GCCacheManager : IDisposable
	{		
		IGCCredentials			m_iGCCreds;
		IGCUtility				m_iGCUtility;
		int						m_nID;
		int						m_nEnvID;

		/// <summary>
		/// The ID is kept apart from the queue reference so DeleteQueue can still delete the queue
		/// after that reference is cleared.
		/// </summary>
		int						m_nTempQueueID;
		IGCQueue				m_iTempQ;
		IGCProject				m_iGCProject;
		
	    /// <summary>
	    /// One changer serves every entity; PerformCacheOperation points its Checklist and Step at
	    /// the current entity before each status change.
	    /// </summary>
	    GCChecklistChanger		m_ChecklistChanger;
		bool					m_bDispatchCache;
		bool					m_bLinkedFiles;
		bool					m_bLinkedFilesOnly;
		GCCacheAction			m_cacheAction;

		int						m_nProjectID;
		/// <summary>
		/// Compared with each location's Machine using ordinal ==, so a match needs the stored
		/// machine name in lower case.
		/// </summary>
		string					m_strMachineName = System.Environment.MachineName.ToLower(); 
		/// <summary>
		/// While true, only physical files whose DeleteFileFromDisk is set are processed; the rest
		/// are skipped.
		/// </summary>
		bool					m_bWarehouseFilesOnly = true;
		bool					m_bLocalCachesOnly = true;
		
		/// <summary>
		/// Filled from the registry in the constructor, and used in place of CacheFolder only when
		/// UseRemoteCacheFolder is true.
		/// </summary>
		string					m_strRemoteCacheFolder = "";
		bool					m_bUseRemoteCacheFolder = false;
		string					m_strCacheFolder = "";
		/// <summary>
		/// Prepended to every log line; only the DispatchCache setter changes it.
		/// </summary>
		string					m_strPreface = "";
		public GCCacheManager(IGCUtility iGCUtility, IGCCredentials iGCCreds, int nID, int nEnvID, IGCProject iGCProject)
		{
			m_iGCUtility = iGCUtility;
			m_iGCCreds = iGCCreds;
			m_nID = nID;
			m_nEnvID = nEnvID;
			m_iGCProject = iGCProject;
			m_nProjectID = iGCProject.ID;
			m_ChecklistChanger = new GCChecklistChanger(m_iGCCreds);
			
			// Each processed entity is added here so the GUI can be notified in batches rather
			// than one entity at a time.
			m_iTempQ = m_iGCUtility.CreateQueue(GCQueueType.Temporary, m_nID, false, false);
			m_iTempQ.SubscriberModify = true;
			m_iTempQ.ProjectID = m_nProjectID;
			m_iTempQ.Name = "Manage Caches Temporary Notifications";
			m_nTempQueueID = m_iTempQ.ID;

			//Read remote cache folder setting from registry
			try
			{
				// Any failure opening or reading the key, including a non-string value that breaks
				// the cast, is swallowed and leaves the remote folder empty.
				Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\CALTEVO\\GarnoNo");
				if (regKey != null)
				{
					string sRegValue = (string)regKey.GetValue("RemoteCacheFolder",  "");
					if (sRegValue != null)
						m_strRemoteCacheFolder = sRegValue;
					regKey.Close();
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Returns true when any copy failed or an exception cut the file loop short. The
		/// COPY_WS_DATA step ends as Failed or Completed accordingly, with the whole log as its
		/// text. strDestMachine only matters for Create.
		/// </summary>
		bool PerformCacheOperation(
			IGCEntity iGCEntity, 
			string strCacheFolder, 
			string strDestMachine)
		{
			IGCChecklist	iGCChecklist;
			IGCChecklistStep	iGCChecklistStep;
			string			strErrorList = "";
			bool			bErrorsWhileRunning = false;

			// These calls sit outside the try, so an exception here reaches Process with no status
			// change, write or queue update for this entity.
			iGCChecklist = iGCEntity.GetChecklistForEnvID(m_nEnvID);
			iGCChecklistStep = iGCChecklist.Steps.FindByKey("COPY_WS_DATA");
	        m_ChecklistChanger.Checklist = iGCChecklist;
            m_ChecklistChanger.Step = iGCChecklistStep;
			m_ChecklistChanger.ChangeStatus(GCChecklistStatus.InProcess,"","");			
			
			try
			{
				foreach(IGCPhysicalFile iGCPhysFile in iGCEntity.PhysicalFiles)
				{
					if (m_bWarehouseFilesOnly && !iGCPhysFile.DeleteFileFromDisk)
						continue;
					if (m_cacheAction == GCCacheAction.Create)
					{
						string strOriginalFile="";
						string strDestFile="";
						string strAlternateFile="";
						string strAlternateMachine="";
						bool bDestValid = false;


						foreach(IGCPhysicalFileLocation iPhysicalFileLocation in iGCPhysFile.Locations)
						{
							// The cache path is built once per file, from the first location's
							// file name. Example: folder \\srv\cache, project 7, layer 3 and
							// location C:\Data\Map.TIF give \\srv\cache\7\3\map.tif. The
							// directories are created even when no copy follows.
							if (strDestFile == "")
							{
								FileInfo fiLocation = new FileInfo(iPhysicalFileLocation.FullPath);
								strDestFile = Path.Combine(strCacheFolder, m_nProjectID.ToString(), iGCEntity.LayerID.ToString());
								NetworkShare.CreateSubDirectories(strDestFile);
								strDestFile = Path.Combine(strDestFile, fiLocation.Name.ToLower());
								
							}
							
							// A valid original ends the scan at once; no restore is then needed,
							// so an empty alternate does no harm.
							if (iPhysicalFileLocation.Original)
							{
								strOriginalFile = iPhysicalFileLocation.FullPath;
								strAlternateMachine = iPhysicalFileLocation.Machine;
								bDestValid = iPhysicalFileLocation.Valid;
								if (bDestValid)
									break;
							}
							else
							{
								if (iPhysicalFileLocation.Valid)
								{
									// A valid cache on this machine replaces any earlier pick;
									// otherwise the first valid cache found is kept.
									if (iPhysicalFileLocation.Machine == m_strMachineName)
										strAlternateFile = iPhysicalFileLocation.FullPath;
									else
										if (strAlternateFile == "")
											strAlternateFile = iPhysicalFileLocation.FullPath;
								}
							}
						}

						// strAlternateMachine is the original's machine. When it equals the
						// machine taken from the cache folder's UNC path, nothing is done for this
						// file.
						if (strDestMachine != strAlternateMachine)
						{
							// An invalid original is first restored from the chosen valid cache
							// before any cache is built from it.
							if (!bDestValid && strAlternateFile != "")
							{
								// When the only valid copy already sits at the target cache path,
								// the loop moves straight on to the next physical file.
								if (string.Compare(strAlternateFile,strDestFile,true) == 0)
								{
									continue;
								}

								bool bOk = true;

								//Only copy if different...
								if (strAlternateFile != strOriginalFile)
								{
									if (File.Exists(strAlternateFile))
									{
										try
										{
											File.Copy(strAlternateFile,strOriginalFile,true);
											strErrorList += m_strPreface + "Updated Original from '"  + strAlternateFile + "' "  + System.Environment.NewLine;
										}
										catch
										{
											bOk = false;
											bErrorsWhileRunning = true;
											strErrorList += m_strPreface + "FAILED Updating Original during cache creation from '" + 
												strAlternateFile + "' " + System.Environment.NewLine;
										}
									}
									else
									{
										bOk = false;
										bErrorsWhileRunning = true;
										strErrorList += m_strPreface + "FAILED Updating Original during cache creation from '" + 
											strAlternateFile + "' FILE DOES NOT EXIST" + System.Environment.NewLine;
									}

								}

								if (bOk)
								{
									bDestValid = true;
									iGCPhysFile.Locations.MarkAsValid(strOriginalFile,false);
								}
							}

							// Once the original is valid it is copied to the cache path, and the
							// new location is registered, as a dispatch cache when DispatchCache
							// is set.
							if (bDestValid && strDestFile != "")
							{
								//Only copy if the files are different
								bool bOk = true;
								if (strOriginalFile != strDestFile)
								{
									if (File.Exists(strOriginalFile))
									{
										try
										{
											File.Copy(strOriginalFile,strDestFile,true);
											strErrorList += m_strPreface + "Created cache '" + strDestFile + "' from Original" + System.Environment.NewLine;
										}
										catch
										{
											bOk = false;
											bErrorsWhileRunning = true;
											strErrorList += m_strPreface + "FAILED Creating cache '" + strDestFile + "' from Original" + System.Environment.NewLine;
										}
									}							
									else
									{
										bOk = false;
										bErrorsWhileRunning = true;
										strErrorList += m_strPreface + "FAILED Creating cache '" + strDestFile + "' from Original '" + 
											strOriginalFile + "' FILE DOES NOT EXIST" + System.Environment.NewLine;
									}
								}

								if (bOk)
								{
									IGCPhysicalFileLocation iLoc;
									if (this.m_bDispatchCache)
										iLoc = iGCPhysFile.Locations.AddDispatchCache(strDestFile);
									else
										iLoc = iGCPhysFile.Locations.Add(strDestFile);
									if (iLoc != null)
										iGCPhysFile.Locations.MarkAsValid(strDestFile,false);
								}
							}

						}
					
					}
					else if (m_cacheAction == GCCacheAction.Abandon)
					{
						// Abandon marks the original valid without copying anything, then drops
						// every non-original location. Paths are gathered first so the collection
						// isn't changed while it is being enumerated.
						iGCPhysFile.Locations.MarkOriginalAsValid(true);
						ArrayList arFilesToRemove = new ArrayList();
						foreach(IGCPhysicalFileLocation iPhysicalFileLocation in iGCPhysFile.Locations)
						{
							if (!iPhysicalFileLocation.Original)
							{
								arFilesToRemove.Add(iPhysicalFileLocation.FullPath);
							}
						}
						foreach(string str in arFilesToRemove)
						{
							strErrorList += m_strPreface + "Removed cached file '"  + str + "' " + System.Environment.NewLine;
							iGCPhysFile.Locations.Remove(str);
						}

					}
					else  //Must be either GCCacheAction.Synchronize or GCCacheAction.SynchronizeAndRemove
					{
						string strOriginalFile="";
						string strDestFile="";
						string strAlternateFile="";
						bool bDestValid = false;
						ArrayList arFilesToRemove = new ArrayList();


						// Finds the original and its validity, and picks the first valid cache,
						// limited to this machine when LocalCachesOnly is set. For
						// SynchronizeAndRemove it also gathers the caches to drop: only dispatch
						// caches when DispatchCache is set, and only this machine's when
						// LocalCachesOnly is set.
						foreach(IGCPhysicalFileLocation iPhysicalFileLocation in iGCPhysFile.Locations)
						{
							if (iPhysicalFileLocation.Original)
							{
								strOriginalFile = iPhysicalFileLocation.FullPath;
								bDestValid = iPhysicalFileLocation.Valid;
							}
							else
							{
								if (m_cacheAction == GCCacheAction.SynchronizeAndRemove)
								{
									if ((!m_bDispatchCache) || (m_bDispatchCache && iPhysicalFileLocation.DispatchCache))
									{
										if ((m_bLocalCachesOnly) && (iPhysicalFileLocation.Machine == m_strMachineName))
											arFilesToRemove.Add(iPhysicalFileLocation.FullPath);
										else
											if (!m_bLocalCachesOnly)
											arFilesToRemove.Add(iPhysicalFileLocation.FullPath);
									}
								}
								

								if (iPhysicalFileLocation.Valid)
								{
									if ((m_bLocalCachesOnly) && (iPhysicalFileLocation.Machine == m_strMachineName))
									{
										if (strAlternateFile == "")
											strAlternateFile = iPhysicalFileLocation.FullPath;
									}
									else
									{
									  if (!m_bLocalCachesOnly)
									  {
										if (strAlternateFile == "")
											strAlternateFile = iPhysicalFileLocation.FullPath;									  
									  }
									}
								}
							}
						}

						// Example: the original is invalid and a valid local cache
						// D:\cache\7\3\map.tif exists. The cache is copied over the original and
						// the original is marked valid; under SynchronizeAndRemove the cache
						// location is then removed.
						if (!bDestValid && strAlternateFile != "")
						{
							bool bOk = true;
							//Only copy if different...
							if (strAlternateFile != strOriginalFile)
							{
								if (File.Exists(strAlternateFile))
								{
									try
									{
										File.Copy(strAlternateFile,strOriginalFile,true);
										strErrorList += m_strPreface + "Updated Original from '"  + strAlternateFile + "' "  + System.Environment.NewLine;
									}
									catch
									{
										bOk = false;
										bErrorsWhileRunning = true;
										strErrorList += m_strPreface + "FAILED Updating Original from '" + 
											strAlternateFile + "' " +  System.Environment.NewLine;
									}
								}
								else
								{
									bOk = false;
									bErrorsWhileRunning = true;
									strErrorList += m_strPreface + "FAILED Updating Original from '" + 
										strAlternateFile + "' FILE DOES NOT EXIST" +  System.Environment.NewLine;
								}

							}

							if (bOk)
							{
								bDestValid = true;
								iGCPhysFile.Locations.MarkAsValid(strOriginalFile,false);
							}
							else
							{
								//remove these cache files from the list of files to remove...
								//but leave marked as invalid
								foreach(IGCPhysicalFileLocation iPhysicalFileLocation in iGCPhysFile.Locations)
									arFilesToRemove.Remove(iPhysicalFileLocation.FullPath);
							}

						}
						// Removal also runs when the original was already valid and nothing was
						// copied.
						if ((m_cacheAction == GCCacheAction.SynchronizeAndRemove) && (arFilesToRemove.Count > 0))
						{
							foreach (string strF in arFilesToRemove)
							{
								strErrorList += m_strPreface + "Removed cached file '"  + strF + "' "  +  System.Environment.NewLine;
								iGCPhysFile.Locations.Remove(strF);
							}
							
						}
					}
				
				}
			}
			catch(Exception ex)
			{
				// An exception skips the entity's remaining files, but the status, write and queue
				// steps below still run.
				bErrorsWhileRunning = true;
				strErrorList += m_strPreface + "FAILED Processing files: " + ex.Message + System.Environment.NewLine;
			}

			//Handle errors appropriately
			if (bErrorsWhileRunning)
				m_ChecklistChanger.ChangeStatus(GCChecklistStatus.Failed,"",strErrorList);
			else
				m_ChecklistChanger.ChangeStatus(GCChecklistStatus.Completed,"",strErrorList);

            // The flag is cleared even when the step failed.
            iGCEntity.SetStatusValue(GCStatusValues.ProcessNow,false,0,m_iGCCreds);
			iGCEntity.Write();
			m_iTempQ.Items.Add(new GCQueueItem(iGCEntity),m_nID,m_iGCCreds);
			return bErrorsWhileRunning;

		}

		/// <summary>
		/// Returns true when any entity reported errors. Each item must be an IGCEntity, because
		/// the foreach casts it. Linked entities are processed before the entity itself; with
		/// LinkedFilesOnly only the linked ones are processed. An entity linked from several others
		/// is processed once per link.
		/// </summary>
		public bool Process(System.Collections.ArrayList arEntitiesToProcess)
		{
			bool bResult = false;

			string strCacheFolder = this.m_strCacheFolder;
			if (m_bUseRemoteCacheFolder)
			{
				strCacheFolder = m_strRemoteCacheFolder;
			}
			
			string strDestMachine = "";
			// Only Create compares against a destination machine; the other actions pass an empty
			// string.
			if (m_cacheAction == GCCacheAction.Create)
				strDestMachine = NetworkShare.GetMachineNameFromUNCPath(strCacheFolder);

			DateTime dtStart = DateTime.Now;
			foreach(IGCEntity iGCEntity in arEntitiesToProcess)
			{
				if (m_bLinkedFiles)
				{
					IGCLinksCollection iGCLinks = iGCEntity.Links;
					if (iGCLinks != null && iGCLinks.Count > 0)
					{
						foreach(IGCLink iGCLink in iGCLinks)
						{
							if ((iGCLink.LinkDefinition.Actions & GCLinkActions.PropagateCacheActions) == GCLinkActions.PropagateCacheActions)
							{
								foreach(IGCEntity iGCEntity2 in iGCLink.LinkedEntities.Entities)
								{
									if (PerformCacheOperation(iGCEntity2,strCacheFolder,strDestMachine))
										bResult = true;
								}
							}
						}
					}

				}
				if (!m_bLinkedFilesOnly)
				{
					if (PerformCacheOperation(iGCEntity,strCacheFolder,strDestMachine))
						bResult = true;
				}
				
				// Once the elapsed span's Seconds component exceeds 10, the queued entities are
				// announced and the queue is emptied, so the GUI updates during long runs.
				TimeSpan ts = DateTime.Now - dtStart;
				if (ts.Seconds > 10)
				{
					m_iTempQ.FireChangeNotificationForEntities(GCEntityChangeFlags.Everything, 0, 0);
					m_iTempQ.Items.Clear(m_nID,m_iGCCreds);
					dtStart = DateTime.Now;
				}
			}



			//Flush any entities remaining in the queue to GUI
			if (m_iTempQ.Items.Count > 0)
			{
				// The items are not cleared here; Dispose deletes the whole queue.
				m_iTempQ.FireChangeNotificationForEntities(GCEntityChangeFlags.Everything, 0, 0);
			}
			return bResult;
		}



		
		/// <summary>
		/// The reference is cleared before deletion, and errors are swallowed so Dispose never
		/// throws. Process cannot run after this.
		/// </summary>
		void DeleteQueue()
		{
			m_iTempQ = null;
			try
			{
				if ((m_iGCUtility != null) && (m_nTempQueueID > 0))
				{
					m_iGCUtility.DeleteQueue(m_nTempQueueID);
				}
			}
			catch{}
		}

		public virtual void Dispose()
		{
			DeleteQueue();
		}

		/// <summary>
		/// Setting this also switches the log prefix, so dispatch runs can be told apart in the
		/// step text.
		/// </summary>
		public bool DispatchCache
		{
			get{return m_bDispatchCache;}
			set
			{
				m_bDispatchCache = value;
				if (m_bDispatchCache)
					m_strPreface = "Dispatch: ";
				else
					m_strPreface = "";
			}
		}

		/// <summary>
		/// Setting false makes every physical file eligible, whatever its DeleteFileFromDisk value.
		/// </summary>
		public bool WarehouseFilesOnly
		{
			get{return m_bWarehouseFilesOnly;}
			set{m_bWarehouseFilesOnly = value;}
		}

		public bool LinkedFiles
		{
			get{return m_bLinkedFiles;}
			set{m_bLinkedFiles = value;}
		}
		
		/// <summary>
		/// If this is true while LinkedFiles is false, Process touches no entity at all.
		/// </summary>
		public bool LinkedFilesOnly
		{
			get{return m_bLinkedFilesOnly;}
			set{m_bLinkedFilesOnly = value;}
		}

		public bool LocalCachesOnly
		{
			get{return m_bLocalCachesOnly;}
			set{m_bLocalCachesOnly = value;}
		}


		public GCCacheAction Action
		{
			get{return this.m_cacheAction;}
			set{m_cacheAction = value;}
		}

		/// <summary>
		/// Supplies the root of the Create cache path, and is ignored when UseRemoteCacheFolder is
		/// true.
		/// </summary>
		public string CacheFolder
		{
			get{return this.m_strCacheFolder;}
			set{m_strCacheFolder = value;}
		}

		public bool UseRemoteCacheFolder
		{
			get{return this.m_bUseRemoteCacheFolder;}
			set{m_bUseRemoteCacheFolder = value;}
		}






	}
}
