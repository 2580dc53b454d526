/*
 * Runs remote sub-tasks on this client machine and tracks them in process-wide static tables
 * shared by every instance. A caller first validates the machine and client version, then sets
 * credentials, utility and component definitions, checks out a license for each component, and
 * finally submits sub-tasks. Each sub-task is recorded in m_ExecutingSubTasks under a lock and
 * then run on a thread pool thread. That thread optionally copies cached data in, launches the
 * component process, waits for it, releases its table and license entries, optionally removes the
 * cache, and reports the exit code back through m_iGCUtil.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Threading;

using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

using Microsoft.Win32;
using System.IO;

namespace CALTEVO.Repository.Client
{
	/// <summary>
	/// This class implements the GarnoNo Remote Client Utility object.
	/// This is the object that the GarnoNo Remote Client interfaces
	/// use to communicate with the GarnoNo Repository.
	/// </summary>
	public class GCRemoteClientUtility : MarshalByRefObject, IDisposable, IGCRemoteClientUtility 
	{
		/// <summary>
		/// Sub-task ID to GCExecutingSubTask for every sub-task that is running now; its Count is
		/// what the concurrency limit is checked against.
		/// </summary>
		public static Hashtable m_ExecutingSubTasks = null;
		/// <summary>
		/// Component definition ID to LicenseInfo, holding at most one license broker per component
		/// plus a count of the sub-tasks using it.
		/// </summary>
		public static Hashtable m_LicenseInfos = null;
		/// <summary>
		/// Upper bound on simultaneous sub-tasks; with the default of 1, a second ExecuteSubTask is
		/// refused until the first one is cleaned up.
		/// </summary>
		static private int	m_nConcurrentProcesses = 1;

		/// <summary>
		/// Launches every external process used here, including CopyWSFiles.exe, GCSurrogate.exe
		/// and component commands.
		/// </summary>
		public static GCClientExecutor m_clientExecutor = null;

		/// <summary>
		/// Set through the Components property and handed to each new license broker.
		/// </summary>
		static IGCComponentDefinitionsCollection	m_iGCComponents = null;

		/// <summary>
		/// Resolved from m_iGCComponents when Components is set; CheckoutLicense dereferences it,
		/// so Components must be set before licenses are checked out.
		/// </summary>
		static IGCComponentDefinition				m_iGCDispatchComponent = null;

		public static IGCCredentials					m_iGCCreds = null;

		public static IGCUtility					m_iGCUtil = null;

		/// <summary>
		/// Null until the first constructor runs; LogMessage falls back to the Application log when
		/// writing through it throws.
		/// </summary>
		private static System.Diagnostics.EventLog	m_EventLog = null;

		/// <summary>
		/// Sponsor registered on this object's lease; Dispose unregisters it.
		/// </summary>
		private GCClientSponsor						m_gcClientSponsor;


		/// <summary>
		/// Registers a sponsor with a 360 second renewal on the lease, but only while the lease is
		/// still Initial, so later calls do not add a second sponsor.
		/// </summary>
		public override object InitializeLifetimeService() 
		{
			// Must override to get a non-timing based lifetime for this object.
			
			// Get the object's lease to find out if it still has time to live.
			System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial) 
			{
				// An object's lease object will contain information
				// about when its lifetime should be extended.
				// Pass in 360 seconds to have the object live for six minutes.

				m_gcClientSponsor = new GCClientSponsor(360);

				lease.Register(m_gcClientSponsor);
			}

			// Return the Lease object to the .NET Framework so it can control the
			// lifetime of this remote object.
			return lease;
		}

		/// <summary>
		/// Unregisters the sponsor unless the lease has already expired.
		/// </summary>
		public virtual void Dispose()
		{
			// Remove this object from the sponsor's 
			// queue of objects to be managed. 
			System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			
			if(lease.CurrentState != System.Runtime.Remoting.Lifetime.LeaseState.Expired)
			{
				lease.Unregister(m_gcClientSponsor);
			}
		}

		/// <summary>
		/// Writes to the configured event log; if that throws, for example because m_EventLog is
		/// still null, it creates the GCRemoteError source in the Application log, switches
		/// m_EventLog there and writes the message with the original exception appended.
		/// </summary>
		public static void LogMessage(string strMessage, EventLogEntryType entryType)
		{
			try
			{
				m_EventLog.WriteEntry(strMessage, entryType);
			}
			catch (Exception e)
			{
				// Creating an event source needs the source to be absent, so it is checked first.
				if (! EventLog.SourceExists("GCRemoteError"))
				{
					EventLog.CreateEventSource("GCRemoteError", "Application");
				}

				m_EventLog = new System.Diagnostics.EventLog("Application");
				m_EventLog.Source = "GCRemoteError";
				m_EventLog.WriteEntry(strMessage + Environment.NewLine + "Error logging information to the CALTEVOEventLog." + Environment.NewLine + e.ToString(), EventLogEntryType.Error);
			}
		}

		#region Constructor code

		/// <summary>
		/// The first instance in the process creates the shared tables, the executor and the log;
		/// because of the null check on m_ExecutingSubTasks, later instances reuse the same state.
		/// </summary>
		public GCRemoteClientUtility()
		{
			if (m_ExecutingSubTasks == null)
			{
				// I only want to initialize these variables once
				m_ExecutingSubTasks = new Hashtable();
				
				m_clientExecutor = new GCClientExecutor();

				m_LicenseInfos = new Hashtable();

				// Registers the GCRemote source under the CALTEVOEventLog log if it is not
				// registered yet.
				if (! EventLog.SourceExists("GCRemote"))
				{
					EventLog.CreateEventSource("GCRemote", "CALTEVOEventLog");
				}

				if (m_EventLog == null)
				{
					m_EventLog = new System.Diagnostics.EventLog();
					m_EventLog.Source = "GCRemote";
				}
			}
		}

		#endregion

		#region IGCRemoteClientUtility Members

		#region Properties

		/// <summary>
		/// Copies the IDs into an array sized while the lock is held, so the table cannot change
		/// between sizing and filling.
		/// </summary>
		public int[] SubtaskIDs
		{
			get
			{
				int[]	subTaskIDs = new int[0];

				lock (m_ExecutingSubTasks.SyncRoot)
				{
					subTaskIDs = new int[m_ExecutingSubTasks.Count];
				
					int nIndex = 0;

					try
					{
						foreach (GCExecutingSubTask executingSubTask in m_ExecutingSubTasks.Values)
						{
							subTaskIDs[nIndex++] = executingSubTask.m_subTask.nSubTaskID;	
						}
					}
					catch
					{
					}
				}
			
				return subTaskIDs;
			}
		}

		/// <summary>
		/// Decrements the component's license use count and checks the license in once the count
		/// reaches zero, then disposes the broker and drops the component's entry; the sub-task
		/// entry is removed even if that license work throws. Unknown IDs return at once, so
		/// calling this twice for one sub-task is harmless.
		/// </summary>
		public static void CleanupSubtask(int nSubTaskID)
		{
			lock (m_ExecutingSubTasks.SyncRoot)
			{
				if (! m_ExecutingSubTasks.ContainsKey(nSubTaskID))
				{
					return;
				}

				try
				{
					GCExecutingSubTask	executingSubTask = (GCExecutingSubTask)m_ExecutingSubTasks[nSubTaskID];
				
					lock(m_LicenseInfos.SyncRoot)
					{
						if (m_LicenseInfos.ContainsKey(executingSubTask.m_nComponentID))
						{
							LicenseInfo	licInfo = (LicenseInfo)m_LicenseInfos[executingSubTask.m_nComponentID];
							licInfo.nCount--;

							if (licInfo.nCount <= 0)
							{
								licInfo.licBroker.CheckinLicense();
							}

							licInfo.licBroker.Dispose();
							m_LicenseInfos.Remove(executingSubTask.m_nComponentID);
						}
					}
				}
				catch (Exception e)
				{
					LogMessage("Error cleaning up sub task " + nSubTaskID.ToString() + "." + Environment.NewLine + e.ToString(), EventLogEntryType.Error);
				}

				m_ExecutingSubTasks.Remove(nSubTaskID);
			}
		}

        /// <summary>
        /// True while fewer sub-tasks are recorded than m_nConcurrentProcesses allows, e.g. 1
        /// running against a limit of 2 gives true.
        /// </summary>
        public bool Free
        {
            get
            {
                bool free = false;

                lock (m_ExecutingSubTasks.SyncRoot)
                {
                    free = (m_ExecutingSubTasks.Count  < m_nConcurrentProcesses);
                }

                return (free);
            }
        }

        public bool Executing
        {
            get
            {
                lock (m_ExecutingSubTasks.SyncRoot)
                {
                    if (m_ExecutingSubTasks.Count > 0)
                    {
                        return true;
                    }
                        
                    return false;
                }
            }
        }

        /// <summary>
        /// Takes effect on the next ExecuteSubTask or Free check; running sub-tasks are not
        /// affected.
        /// </summary>
        public int ConcurrentProcesses
        {
            set
            {
                m_nConcurrentProcesses = value;
            }
        }

        /// <summary>
        /// Pushes the new definitions into every existing license broker so they stay consistent
        /// with this object.
        /// </summary>
        public IGCComponentDefinitionsCollection Components
        {
            set
            {
                m_iGCComponents = value;

                foreach (LicenseInfo licInfo in m_LicenseInfos.Values)
                {
                    licInfo.licBroker.m_iGCComponentDefs = m_iGCComponents;
                }
                
                // Looks up the dispatch component by a fixed component ID; CheckoutLicense needs
                // the result for its extra dispatch license checkout.
                m_iGCDispatchComponent = m_iGCComponents.FindByComponentID(new Guid("{EE847383-F1C7-4052-A281-86EF34C56628}"));
            }
        }

        /// <summary>
        /// Replaces the repository utility shared by this object and every stored license broker.
        /// </summary>
        public IGCUtility Utility
        {
            set
            {
                m_iGCUtil = value;

                foreach (LicenseInfo licInfo in m_LicenseInfos.Values)
                {
                    licInfo.licBroker.m_iGCUtil = m_iGCUtil;
                }
            }
        }

        /// <summary>
        /// Replaces the credentials shared by this object and every stored license broker.
        /// </summary>
        public IGCCredentials Credentials
        {
            set
            {
                m_iGCCreds = value;

                foreach (LicenseInfo licInfo in m_LicenseInfos.Values)
                {
                    licInfo.licBroker.m_iGCCreds = m_iGCCreds;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the limit and records the sub-task under one lock, so two callers cannot both
        /// pass the check and go over the limit; the nested lock in Execute is reentrant on the
        /// same thread.
        /// </summary>
        public void ExecuteSubTask(string strUsername, GCRemoteSubTask gcRemoteSubTask)
		{
			lock (m_ExecutingSubTasks.SyncRoot)
			{
				if (m_ExecutingSubTasks.Count >= m_nConcurrentProcesses)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_AlreadyExecutingMaximum")));
				}

				Execute(gcRemoteSubTask);
			}
		}

		/// <summary>
		/// Adds the sub-task to the table before queuing the work item, so Free, Executing and
		/// SubtaskIDs count it at once; a sub-task ID that is already present makes Add throw.
		/// </summary>
		private void Execute(GCRemoteSubTask gcRemoteSubTask)
		{
			GCExecutingSubTask	excSubTask = new GCExecutingSubTask();
			
			excSubTask.m_subTask = gcRemoteSubTask;

			lock (m_ExecutingSubTasks.SyncRoot)
			{
				m_ExecutingSubTasks.Add(gcRemoteSubTask.nSubTaskID, excSubTask);
			}

			ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteThread), excSubTask);
        }

		/// <summary>
		/// Body of the thread pool work item, and the only place a sub-task's result is reported.
		/// Copy failures report 5000, any exception reports 6000 after cleanup, and otherwise the
		/// process exit code is reported.
		/// </summary>
		private static void ExecuteThread(object obj)
		{
			GCExecutingSubTask excSubTask = (GCExecutingSubTask)obj;
			try
			{
				GCRemoteSubTask gcRemoteSubTask = excSubTask.m_subTask;
			
				// Handle pre-dispatch work
				if (gcRemoteSubTask.iGCCommand.AutoCacheWhenDispatched)
				{
					string strCommandLineWithoutQueue = "";
					int nQueueID = 0;

					// Drops the "-q <id>" pair and keeps the rest; for "-x 1 -q 42 -y" nQueueID
					// becomes 42 and the remaining line becomes " -x 1 -y" with a leading space. A
					// trailing "-q" with no value throws, and the outer catch reports 6000.
					string[] astrParams = excSubTask.m_subTask.strCommandParam.Split(' ');
					for (int a = 0 ; a < astrParams.Length ; a++)
					{
						string strParam = astrParams[a];

						if (strParam == "-q")
						{
							// This is the queue to process
							nQueueID = Convert.ToInt32(astrParams[a+1]);
							a++;
						}
						else 
						{
							strCommandLineWithoutQueue += " " + strParam;
						}

					}

                    
					// We need to get the raster paths and the cache to the client
					// This  is going to do the sync work
					IGCQueue	iGCQueue = m_iGCUtil.GetQueue(nQueueID);

					//Store the command line to reuse
					excSubTask.m_strQueueLessCommandLine = strCommandLineWithoutQueue;

					// We also need to store the entity IDs to remove after the task is complete
					excSubTask.m_nEntityIDs = new int[iGCQueue.Items.Count];
					// Project ID and entity IDs are saved now because the removal queue built
					// after the run needs them.
					excSubTask.m_nProjectID = iGCQueue.ProjectID;

					int nIndex = 0;
					foreach (GCQueueItem queueItem in iGCQueue.Items)
					{
						excSubTask.m_nEntityIDs[nIndex++] = queueItem.EntityID;
					}


					// The copier gets the full original parameters, queue included, plus "-d
					// Create" to bring the queue's data into the cache before the component runs.
					string strCopierCommandLine = gcRemoteSubTask.strCommandParam + " -d Create";
                    Process process = m_clientExecutor.Execute("[CALTEVO\\GarnoNo Client]CopyWSFiles.exe", strCopierCommandLine);
		            process.WaitForExit();

         		    int nExitCode = process.ExitCode;

					process.Close();
					
					// A failed copy ends the sub-task here: the entry is cleaned up and 5000 is
					// reported instead of the component's exit code.
					if (nExitCode != 0)
					{
						CleanupSubtask(excSubTask.m_subTask.nSubTaskID);
						m_iGCUtil.SubTaskExited(excSubTask.m_subTask.nTaskID, excSubTask.m_subTask.nSubTaskID, 5000);
						return;
					}
				}


				// Saved on the sub-task so CleanupSubtask can find the matching LicenseInfo later.
				excSubTask.m_nComponentID = gcRemoteSubTask.iGCCommand.ComponentDefinition.ID;

				// The use count goes up only when CheckoutLicense has already stored a broker for
				// this component.
				if (m_LicenseInfos.ContainsKey(excSubTask.m_nComponentID))
				{
					LicenseInfo	licInfo = (LicenseInfo)m_LicenseInfos[excSubTask.m_nComponentID];
					licInfo.nCount++;
				}

				// Components flagged GarnoNoComponent run their own command; any other component
				// runs through GCSurrogate.exe with "-c" and the command tag appended.
				if (gcRemoteSubTask.iGCCommand.ComponentDefinition.GarnoNoComponent)
				{
					excSubTask.m_executingProcess = m_clientExecutor.Execute(gcRemoteSubTask.iGCCommand.ComponentDefinition.CommandToExecute,
															gcRemoteSubTask.strCommandParam);
				}
				else
				{
					string strCommandLine = gcRemoteSubTask.strCommandParam + " -c " + gcRemoteSubTask.iGCCommand.CommandTag;
					excSubTask.m_executingProcess = m_clientExecutor.Execute("[CALTEVO\\GarnoNo Client]GCSurrogate.exe",
						strCommandLine);
				}

				// Blocks this pool thread until the component exits; the sub-task stays in the
				// table and counts against the limit until the cleanup below.
				excSubTask.m_executingProcess.WaitForExit();
				
				int nExitCodeForSubtask = excSubTask.m_executingProcess.ExitCode;

				excSubTask.m_executingProcess.Close();
				excSubTask.m_executingProcess = null;         

				// Cleaned up before cache removal, so the slot and license are free while the
				// removal copy is still running.
				CleanupSubtask(excSubTask.m_subTask.nSubTaskID);

				// Handle post-dispatch work
				if (gcRemoteSubTask.iGCCommand.AutoCacheWhenDispatched)
				{	
					// we need to create a queue for the project to remove the cached data
					IGCQueue iGCQueue = m_iGCUtil.CreateQueue(GCQueueType.eCacheRemoval, 0, true, false);
					// The removal queue gets the same project and entities that were cached for
					// the run, so SynchronizeAndRemove works on exactly that data.
					iGCQueue.ProjectID = excSubTask.m_nProjectID;
					iGCQueue.Name = "Cache Removal Queue for subtask #" + excSubTask.m_subTask.nSubTaskID.ToString() + " for dispatch of Task#" + excSubTask.m_subTask.nTaskID.ToString();

					foreach (int newEntityID in excSubTask.m_nEntityIDs)
					{
                        GCQueueItem queueItem = new GCQueueItem();
						queueItem.EntityID = newEntityID;
						queueItem.ProjectID = excSubTask.m_nProjectID;
						iGCQueue.Items.Add(queueItem, 0, m_iGCCreds);
					}

					// Reuses the queue-less parameters and points them at the new removal queue,
					// e.g. " -x 1 -y -q 77 -d SynchronizeAndRemove" for queue 77.
					string cacheRemoveCLine = excSubTask.m_strQueueLessCommandLine + " -q " + iGCQueue.ID.ToString() +
											  " -d SynchronizeAndRemove";

                    Process cleanupProcess = m_clientExecutor.Execute("[CALTEVO\\GarnoNo Client]CopyWSFiles.exe", cacheRemoveCLine);
                    cleanupProcess.WaitForExit();
 
					int cleanupExitCode = cleanupProcess.ExitCode;

                    cleanupProcess.Close();

					// Cleanup the cache removal queue
					m_iGCUtil.DeleteQueue(iGCQueue.ID);
				}

				try
				{
					// m_iGCUtil can be nulled by a failing QuickTest while the process runs, so it
					// is checked again before reporting.
					if (m_iGCUtil != null)
					{
						m_iGCUtil.SubTaskExited(excSubTask.m_subTask.nTaskID, excSubTask.m_subTask.nSubTaskID, nExitCodeForSubtask);
					}
					else
					{
						GCRemoteClientUtility.LogMessage("Missing iGCUtil:  Subtask " + excSubTask.m_subTask.nSubTaskID.ToString() + 
                            " exited with a status of " + nExitCodeForSubtask.ToString() + ".",
                                EventLogEntryType.Error);
					}
				}			
				catch (Exception e1)
				{
					GCRemoteClientUtility.LogMessage("Error logging exit of subtask " + excSubTask.m_subTask.nSubTaskID.ToString() + "." + Environment.NewLine + e1.ToString(), EventLogEntryType.Error);
				}
			}
			catch (Exception)
			{
				// Frees the slot and license for any failure, then reports the failure as 6000
				// through a local copy of the shared utility reference.
				CleanupSubtask(excSubTask.m_subTask.nSubTaskID);
				IGCUtility iGCUtil = m_iGCUtil;
				if (iGCUtil != null)
				{
					iGCUtil.SubTaskExited(excSubTask.m_subTask.nTaskID, excSubTask.m_subTask.nSubTaskID, 6000);
				}
				else
				{
					GCRemoteClientUtility.LogMessage("Missing iGCUtil:  Subtask " + excSubTask.m_subTask.nSubTaskID.ToString() + 
						" exited with a status of 6000.", EventLogEntryType.Error);
				}
			}
		}


		/// <summary>
		/// Touches one remote member of each shared object to prove the server is still reachable.
		/// On any exception it drops all shared references, checks in and disposes every broker,
		/// ignoring errors from them, and empties both tables.
		/// </summary>
		public bool QuickTest()
		{
			try
			{

				if ((m_iGCComponents == null) ||
					(m_iGCCreds == null) ||
					(m_iGCUtil == null))
				{
					return (false);
				}

				// see if we are still connected to the server
				int nCount = m_iGCComponents.Count;	
				// Only the absence of an exception matters here; the values read are discarded.
				nCount = m_iGCCreds.ID;	

				string strTest = m_iGCUtil.GetUniqueIDKey().ToString();

				// return true if we did not throw an exception
				return true;
			}
			catch
			{
				m_iGCComponents = null;
				m_iGCCreds = null;
				m_iGCUtil = null;

				foreach (LicenseInfo licInfo in m_LicenseInfos.Values)
				{
					try
					{
						licInfo.licBroker.CheckinLicenses();
						licInfo.licBroker.Dispose();
					}
					catch
					{
					}
				}

				m_LicenseInfos.Clear();

				lock (m_ExecutingSubTasks.SyncRoot)
				{
					m_ExecutingSubTasks.Clear();
				}
			}
			
			return (false);
		}


		/// <summary>
		/// Throws a GCRepositoryException at the first failed check: registry setup, server name,
		/// cache folder present and writable, common folder writable, and a valid user on the
		/// server. Registry keys are closed in the finally block on every path.
		/// </summary>
		public void Validate(string strServerName, string strCommomFolder, 
			IGCSystemInfo iGCSysInfo, IGCUtility iGCUtil)
		{
			RegistryKey	regKeyGC = null;
			RegistryKey	regKeyCopyWSData = null;

			try
			{
				regKeyGC = Registry.LocalMachine.OpenSubKey(@"Software\CALTEVO\GarnoNo");

				if (regKeyGC == null)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_GarnoNoNotConfigured")));
				}

				// Check for a matching server name
				string strConfiguredServerName = (string)regKeyGC.GetValue("ServerName", "");

				// Names are compared without case. A mismatch is still accepted when the
				// configured name is LOCALHOST and strServerName equals this machine's name.
				if (string.Compare(strConfiguredServerName, strServerName, true) != 0)
				{
					if ((string.Compare("LOCALHOST", strConfiguredServerName, true) != 0) ||
						(string.Compare(Environment.MachineName, strServerName, true) != 0))
					{
						// The server name are different and both do not equal LocalHost
						throw (new GCRepositoryException(Strings.GetString("ERR_GarnoNoDifferentServer")));
					}
				}

				// Now check if the RemoteCacheFolder exists
				string strRemoteCacheFolder = (string)regKeyGC.GetValue("RemoteCacheFolder", "");

				// An empty RemoteCacheFolder falls back to Destination under the current user's
				// CopyWSData key and, if found, tries to write it back into the machine key opened
				// for writing.
				if ("" == strRemoteCacheFolder)
				{
					// Look for the old name
					regKeyCopyWSData = Registry.CurrentUser.OpenSubKey(@"Software\CALTEVO\CopyWSData");

					if (regKeyCopyWSData != null)
					{
						strRemoteCacheFolder = (string)regKeyCopyWSData.GetValue("Destination", "");

						if (strRemoteCacheFolder != "")
						{
							// The key is closed and reopened because the first handle was opened
							// read-only.
							regKeyGC.Close();
							regKeyGC = null;

							try
							{
								// Need to update the remote cache folder in the new location
								regKeyGC = Registry.LocalMachine.OpenSubKey(@"Software\CALTEVO\GarnoNo", true);
							}
							catch
							{
							}

							if (regKeyGC != null)
							{
								regKeyGC.SetValue("RemoteCacheFolder", strRemoteCacheFolder);
							}
						}
					}
				}

				if ("" == strRemoteCacheFolder)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_InvalidPathNotConfigured") + " (" + Environment.MachineName + ")"));
				}

				if (! Directory.Exists(strRemoteCacheFolder))
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_InvalidPathNotExist") + " (" + Environment.MachineName + ")"));
				}

				// Write access is proven by creating and deleting a probe file; each kind of
				// exception is mapped to its own error message.
				string strWriteTestPath = strRemoteCacheFolder + @"\WritePermissionTest.txt";

				try
				{
					FileStream fs = File.Create(strWriteTestPath);

					if (fs == null)
					{
						throw (new GCRepositoryException(Strings.GetString("ERR_NoWritePermissionClientPath") + " (" + Environment.MachineName + ")"));
					}

					fs.Close();
					File.Delete(strWriteTestPath);
				}
				catch (UnauthorizedAccessException)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_NoWritePermissionClientPath") + " (" + Environment.MachineName + ")"));
				}
				catch (IOException e)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_NoWritePermissionClientPath"), e));
				}
				catch
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_InvalidPath") + " (" + Environment.MachineName + ")"));
				}


				// Now check the common folder
				try
				{
					// Try and connect to the server first
					strCommomFolder = iGCSysInfo.CommonFilesPath;
				}
				catch
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_CannotTalkToServer") + " (" + Environment.MachineName + ")"));
				}

				// The folder path comes from the server, so a failure to read it is reported as a
				// connection error rather than a path error.
				strWriteTestPath = strCommomFolder + @"\WritePermissionTest.txt";

				try
				{
					FileStream fs = File.Create(strWriteTestPath);

					if (fs == null)
					{
						throw (new GCRepositoryException(Strings.GetString("ERR_NoWritePermissionCommonFolder") + " (" + Environment.MachineName + ")"));
					}

					fs.Close();
					File.Delete(strWriteTestPath);
				}
				catch (UnauthorizedAccessException)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_NoWritePermissionCommonFolder") + " (" + Environment.MachineName + ")"));
				}
				catch (IOException e)
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_NoWritePermissionCommonFolder"), e));
				}
				catch
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_InvalidCommonPath") + " (" + Environment.MachineName + ")"));
				}
	
				// Try and establish credentials
				IGCCredentials	iCreds = null;

				try
				{
					// Any exception from EstablishCredentials is swallowed and treated the same as
					// invalid credentials below.
					iCreds = iGCUtil.EstablishCredentials(Environment.UserName, Environment.MachineName);
				}
				catch
				{
				}

				if ((iCreds == null) || (! iCreds.Valid))
				{
					throw (new GCRepositoryException(Strings.GetString("ERR_NotGarnoNoUser") + "[" + Environment.UserName + "]"));
				}

				((IDisposable)iCreds).Dispose();
			}
			finally
			{
				if (regKeyGC != null)
				{
					regKeyGC.Close();
				}
				
				if (regKeyCopyWSData != null)
				{
					regKeyCopyWSData.Close();
				}
			}
		}

		/// <summary>
		/// All four version parts must match this build exactly; the error message shows this
		/// build's version.
		/// </summary>
		public void ValidateClientVersion(GCVersion gcMajorVersion, GCVersion gcMinorVersion, 
			GCVersion gcBuildVersion, GCVersion gcFixVersion)
		{
			if ((gcMajorVersion != GCVersion.MajorVersion) ||
				(gcMinorVersion != GCVersion.MinorVersion) ||
				(gcBuildVersion != GCVersion.GCBuildVersion) ||
				(gcFixVersion != GCVersion.GCFixVersion))
			{
				string strError = String.Format(Strings.GetString("ERR_RemoteVersionMismatch"),
					(int)GCVersion.MajorVersion, 
					(int)GCVersion.MinorVersion, 
					(int)GCVersion.GCBuildVersion, 
					(int)GCVersion.GCFixVersion);

				throw (new GCRepositoryException(strError));
			}
		}

		/// <summary>
		/// Does nothing when a broker is already stored for the component. Otherwise it checks out
		/// the component license, and the dispatch license as well when the broker reports no
		/// checked-out licenses and no dispatch entry is stored. If that fails it retries once with
		/// a new broker, wrapping any second failure in ERR_RemoteClientLicensing.
		/// </summary>
		public void CheckoutLicense(IGCComponentDefinition iGCComponent)
		{
			if (m_LicenseInfos.ContainsKey(iGCComponent.ID))
			{
				return;
			}

			// The broker takes whatever credentials, utility and definitions are set at this
			// moment, so those setters have to run first.
			GCClientLicenseBroker	licBroker = new GCClientLicenseBroker(m_iGCCreds, m_iGCUtil, m_iGCComponents);

			string strMessageToDisplay = "";

			try
			{
				try
				{
					if (!licBroker.CheckoutLicense(iGCComponent.ComponentID, out strMessageToDisplay, true))
					{
						throw new GCRepositoryException(strMessageToDisplay);
					}

					// We must be able to also checkout the dispatch license for this component
					if ((licBroker.CheckedOutLicenseCount == 0) &&
						(! m_LicenseInfos.ContainsKey(m_iGCDispatchComponent.ID)))
					{
						if (!licBroker.CheckoutLicense(m_iGCDispatchComponent.ComponentID, out strMessageToDisplay, true))
						{
							throw new GCRepositoryException(strMessageToDisplay);
						}
					}
				}
				catch
				{
					licBroker = new GCClientLicenseBroker(m_iGCCreds, m_iGCUtil, m_iGCComponents);

					if (!licBroker.CheckoutLicense(iGCComponent.ComponentID, out strMessageToDisplay, true))
					{
						throw new GCRepositoryException(strMessageToDisplay);
					}

					// We must be able to also checkout the dispatch license for this component
					if ((licBroker.CheckedOutLicenseCount == 0) &&
						(! m_LicenseInfos.ContainsKey(m_iGCDispatchComponent.ID)))
					{
						if (!licBroker.CheckoutLicense(m_iGCDispatchComponent.ComponentID, out strMessageToDisplay, true))
						{
							throw new GCRepositoryException(strMessageToDisplay);
						}
					}
				}
			}
			catch (GCRepositoryException e)
			{
				licBroker = null;

				throw (new GCRepositoryException(Strings.GetString("ERR_RemoteClientLicensing"), e));
			}
			catch (Exception e)
			{
				licBroker = null;

				throw (new GCRepositoryException(Strings.GetString("ERR_RemoteClientLicensing"), e));
			}

			// The stored use count starts at 0; ExecuteThread increments it for each sub-task of
			// this component.
			if (licBroker != null)
			{
				// Store away the license broker
				LicenseInfo	licInfo = new LicenseInfo();
				licInfo.licBroker = licBroker;
				licInfo.nCount = 0;
				m_LicenseInfos.Add(iGCComponent.ID, licInfo);
			}
		}

		#endregion

		#endregion
	}
}
