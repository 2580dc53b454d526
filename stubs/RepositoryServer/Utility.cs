// Repository server stand-in (stubs/RepositoryServer): IGCUtility, one per client connection.
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
using QuaneRex;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Projects, environments, credentials, queues, parameters, the licence broker (which always refuses) and sub-task reports.
	/// </summary>
	public class Utility : ServerObject, IGCUtility
	{
		private RepositoryData m_data = RepositoryData.Current;

		public IGCProject OpenProject(int nProjectID)
		{
			Project project = (Project)m_data.m_projects[nProjectID];
			if (project == null)
			{
				throw new GCRepositoryException("There is no project " + nProjectID + " in the repository.");
			}
			return project;
		}

		public IGCEnvironment OpenEnvironment(int nEnvID)
		{
			return m_data.FindEnvironment(nEnvID);
		}

		public int GetUniqueIDKey()
		{
			return m_data.NextID();
		}

		public IGCCredentials EstablishCredentials(String strDomainUsername, String strMachineName)
		{
			return new Credentials(strDomainUsername, strMachineName);
		}

		public IGCQueue CreateQueue(GCQueueType gcQueueType, int nSessionID, bool bSubscriberModify, bool bOwnerTransfer)
		{
			Queue queue = new Queue(m_data.NextID(), gcQueueType, nSessionID, bSubscriberModify);
			lock (m_data.m_queues.SyncRoot)
			{
				m_data.m_queues[queue.ID] = queue;
			}
			return queue;
		}

		/// <summary>
		/// The queue with this ID, or null when there is none.
		/// </summary>
		public IGCQueue GetQueue(int nQueueID)
		{
			return (Queue)m_data.m_queues[nQueueID];
		}

		public IGCQueuesCollection GetAvailableQueuesList(int nSessionID, int nProjectID, GCQueueType gcQueueType)
		{
			QueuesCollection queues = new QueuesCollection();
			lock (m_data.m_queues.SyncRoot)
			{
				foreach (Queue queue in m_data.m_queues.Values)
				{
					if (queue.m_nSessionID == nSessionID && queue.m_type == gcQueueType && (nProjectID == 0 || queue.ProjectID == nProjectID))
					{
						queues.m_items.Add(queue);
					}
				}
			}
			return queues;
		}

		public void DeleteQueue(int nQueueID)
		{
			lock (m_data.m_queues.SyncRoot)
			{
				m_data.m_queues.Remove(nQueueID);
			}
		}

		public IGCExecutor GetExecutor(int nParentSessionID, int nClientSessionID, bool bNeedParent, bool bReleaseParent)
		{
			return new Executor(bNeedParent && !bReleaseParent);
		}

		public object GetParameterValue(String strAppName, String strParameterName, object defaultValue)
		{
			object value = m_data.m_parameters[strAppName + "|" + strParameterName];
			return (value == null) ? defaultValue : value;
		}

		/// <summary>
		/// Sets a parameter of the application; null removes it.
		/// </summary>
		public void SetParameterValue(String strAppName, String strParameterName, object parameterValue)
		{
			lock (m_data.m_parameters.SyncRoot)
			{
				if (parameterValue == null)
				{
					m_data.m_parameters.Remove(strAppName + "|" + strParameterName);
				}
				else
				{
					m_data.m_parameters[strAppName + "|" + strParameterName] = parameterValue;
				}
			}
		}

		/// <summary>
		/// Parameters are kept in memory as they are set: nothing more to write.
		/// </summary>
		public void WriteParameters()
		{
		}

		/// <summary>
		/// The stand-in's licence server always refuses.
		/// </summary>
		public bool CheckoutLicense(int nUniqueID, IGCComponentDefinition iGCComponentDefinition, out IGCLicenseDefinition iGCLicenseDef, out string strLockFile, out string strDependentLockFile, out string strError)
		{
			iGCLicenseDef = null;
			strLockFile = "";
			strDependentLockFile = "";
			strError = "The repository server stand-in grants no licenses: \"" + iGCComponentDefinition.Name + "\" cannot be licensed.";
			return false;
		}

		/// <summary>
		/// No evaluation period is left for any licence.
		/// </summary>
		public int EvaluationDaysLeft(IGCComponentDefinition iGCComponentDefinition, out IGCLicenseDefinition iGCLicenseDef)
		{
			IGCLicenseDefinitionsCollection licenses = iGCComponentDefinition.Licenses;
			iGCLicenseDef = (licenses.Count > 0) ? ((LicenseDefinitionsCollection)licenses)[0] : null;
			return 0;
		}

		/// <summary>
		/// Nothing is ever checked out, so nothing is checked in.
		/// </summary>
		public void CheckinLicense(String strLockFile, String strSecondaryLockFile)
		{
		}

		public bool ValidateServerLicense()
		{
			return false;
		}

		public bool FloatingServerLicense
		{
			get { return false; }
		}

		/// <summary>
		/// A client agent (GCRemote) reports the end of a sub-task: the stand-in dispatches no tasks, it logs the report.
		/// </summary>
		public void SubTaskExited(int nTaskID, int nSubTaskID, int nExitCode)
		{
			Console.WriteLine("SubTaskExited task {0} sub-task {1} exit code {2}", nTaskID, nSubTaskID, nExitCode);
		}

		/// <summary>
		/// The event registrar of the session, made on the first call.
		/// </summary>
		public IGCEventRegistrar CreateEventRegistrar(int nSessionID)
		{
			lock (m_data.m_eventRegistrars.SyncRoot)
			{
				EventRegistrar registrar = (EventRegistrar)m_data.m_eventRegistrars[nSessionID];
				if (registrar == null)
				{
					registrar = new EventRegistrar(nSessionID);
					m_data.m_eventRegistrars[nSessionID] = registrar;
				}
				return registrar;
			}
		}

		/// <summary>
		/// The server links the files on its side: UNC names of its own shares stand for their local folders there.
		/// </summary>
		public bool CreateRepositoryHardLink(String strLinkName, String strSourceName)
		{
			return NetworkShare.CreateHardLink(null, strLinkName, strSourceName);
		}

		public void Dispose()
		{
			RemotingServices.Disconnect(this);
		}

		public IGCProjectsCollection GetProjectsList() { throw new NotImplementedException(); }
		public IGCProjectsCollection GetOpenProjectsList() { throw new NotImplementedException(); }
		public IGCProject CreateProject() { throw new NotImplementedException(); }
		public void DeleteProject(int nProjectID) { throw new NotImplementedException(); }
		public IGCProject CopyProject(int nSourceProjectID, String strNewName, String strNewDescription) { throw new NotImplementedException(); }
		public IGCUsersCollection GetUsersList() { throw new NotImplementedException(); }
		public IGCUserGroupsCollection GetUserGroupsList() { throw new NotImplementedException(); }
		public IGCQueue GetQueue(int nSessionID, GCQueueType gcQueueType, string strQueueName) { throw new NotImplementedException(); }
		public void DeleteEventRegistrar(int nSessionID) { throw new NotImplementedException(); }
		public IGCExecutor CreateExecutor(int nSessionID) { throw new NotImplementedException(); }
		public bool Register(int nSessionID, bool bRegister, Process proc, String strMachineName, bool bForceCleanup) { throw new NotImplementedException(); }
		public IGCCredentials EstablishCredentials(String strWebUsername, String strWebPassword, String strMachineName) { throw new NotImplementedException(); }
		public IGCCredentials ReEstablishCredentials(int nID, String strMachineName) { throw new NotImplementedException(); }
		public IGCParametersCollection GetParametersList(String strAppName) { throw new NotImplementedException(); }
		public void FireEvent(GCEvent gcEvent, int nFlags, int nSessionID, int nSessionIDToExclude, int nLayerID, int nEntityID, int nProjectID, int[] nEntityIDs, int nEnvironmentID, int nEnvironmentClassID, int nQueueID) { throw new NotImplementedException(); }
		public bool WouldAnyWarehouseFilesBeRefreshedFromOtherCaches(String strTargetMachine, IGCQueue iGCQueue) { throw new NotImplementedException(); }
		public bool IsQueueNeeded(IGCQueue iGCQueue, bool bMultiMode) { throw new NotImplementedException(); }
		public void ModifyMultiExtendedInfo(IGCQueue iGCQueue, String[] strExtInfoColNames, object[] objExtInfoValues, bool bWrite) { throw new NotImplementedException(); }
	}
}
