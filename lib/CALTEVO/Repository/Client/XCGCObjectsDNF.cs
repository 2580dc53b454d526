/*
 * Sets up and runs one command-line-driven processing step against a repository. XCGCObjects
 * lazily opens the utility, credentials, project, environment and queue named by the command-line
 * processor. Initialize then resolves the queued entities, attaches to a parent executor and
 * checks out a license. Its other methods change checklist status, set status locks, mark physical
 * files valid and check entity-type mixes across those entities; Dispose deletes the queue, checks
 * in licenses and releases credentials and the utility. ProcessingEntity writes progress and
 * errors into a status entity on a layer, and the remaining classes carry menu command data.
 */
using System;
using System.Windows.Forms;
using QuaneRex;
using System.Collections;
using CALTEVO.Repository.Client;

namespace CALTEVO.Repository.Client
{

	/// <summary>
	/// Holds the repository objects for one run. m_alAllEntities stays null until Initialize finds
	/// a queue, so the queue-wide ChangeChecklist, SetLocks and MarkPhysicalFilesAsValid members
	/// need a successful Initialize first.
	/// </summary>
	public class XCGCObjects : IDisposable
	{
		/// <summary>
		/// Supplies every ID used here (ProjectID, EnvironmentID, QueueID, ParentID, StepID) plus
		/// the user and machine names.
		/// </summary>
		protected XCCmdLineProcessor					m_cmdLineProcessor;
		/// <summary>
		/// Unique key from the utility, filled by PreLicenseCheckInit and passed to GetExecutor and
		/// the license broker.
		/// </summary>
		protected int									m_nMyID;
		protected GCClientLicenseBroker					m_License;
		protected API.IGCExecutor					m_iGCExecutor;
		protected API.IGCUtility						m_iGCUtil;
		protected API.IGCProject						m_iGCProj;
		/// <summary>
		/// Built from the command line's machine name; used for locks, the license broker and
		/// Dispose.
		/// </summary>
		protected API.IGCCredentials					m_iGCCreds;
		/// <summary>
		/// Built from this process's own machine name; only the checklist changer uses it.
		/// </summary>
		protected API.IGCCredentials					m_iGCLocalCreds;
		protected API.IGCEnvironment						m_iGCEnv;
		protected GCChecklistChanger						m_gcChecklistChanger;
		protected API.IGCQueue							m_iQueue;
		/// <summary>
		/// Entities resolved from queue items in queue order by Initialize.
		/// </summary>
		protected ArrayList								m_alAllEntities;
		protected bool									m_bInitFailedDueToLicense;
		protected string								m_LicenseCheckoutErrorMessage = "";
		/// <summary>
		/// Makes PreLicenseCheckInit open its objects only once, however many callers trigger it.
		/// </summary>
		protected bool									m_bPreLicenseCheckInit;
		/// <summary>
		/// When true, Initialize returns false for a missing or empty queue; the two-argument
		/// constructor can turn that into success.
		/// </summary>
		protected bool									m_bInitFailsIfNoQueue = true;
		/// <summary>
		/// Guards SetLocks so a failed revert does not recurse again.
		/// </summary>
		private bool									m_bRevertingLocks;
		public XCGCObjects(XCCmdLineProcessor cmdLineProcessor)
		{
			m_cmdLineProcessor = cmdLineProcessor;
		}
		public XCGCObjects(XCCmdLineProcessor cmdLineProcessor, bool bInitFailsIfNoQueue)
		{
			m_cmdLineProcessor = cmdLineProcessor;
			m_bInitFailsIfNoQueue = bInitFailsIfNoQueue;
		}
		
		public XCCmdLineProcessor						CommandLineProcessor {get{return m_cmdLineProcessor;}}
		public API.IGCUtility 						iGCUtility		{get{return m_iGCUtil;}}
		public API.IGCExecutor iGCExecutor			{get{return m_iGCExecutor;}}
		public API.IGCProject 						iGCProject		{get{return m_iGCProj;}}
		public API.IGCCredentials						iGCCreds		{get{return m_iGCCreds;}}
		public API.IGCCredentials						iGCLocalCreds	{get{return m_iGCLocalCreds;}}
		public API.IGCEnvironment						iGCEnvironment	{get{return m_iGCEnv;}}
		public API.IGCQueue 							iGCQueue		{get{return m_iQueue;}}
		public ArrayList								EntitiesInQueue {get{return m_alAllEntities;}}
		/// <summary>
		/// Takes the first entity, from m_alAllEntities after Initialize or else by resolving queue
		/// item 0 directly. It indexes that entity's checklist for the environment's parent class
		/// by StepID. Returns null when there is neither a list nor a queue.
		/// </summary>
		public API.IGCChecklistStep					ChecklistStep
		{
			get
			{
				API.IGCEntity	ie = null;
                // Lets this property work before Initialize by making sure the utility, project,
                // environment and queue are open.
                PreLicenseCheckInit();
				if (m_alAllEntities == null)		
				{
					if (m_iQueue != null)
					{
						API.IGCQueueItem qi = m_iQueue.Items[0];
						ie = m_iGCProj.FindEntityByID(qi.LayerID, qi.EntityID);
					}
				}
				else					
					ie = (API.IGCEntity)m_alAllEntities[0];
				if (ie != null)
				{
					API.IGCChecklist cl = ie.GetChecklistForEnvClassID(m_iGCEnv.ParentClass.ID);
					return cl.Steps[CommandLineProcessor.StepID];	
				}
				return null;
			}
		}
		public int										MyID			{get{return m_nMyID;}}
		public bool										LicenseCheckoutError	{get{return m_bInitFailedDueToLicense;}}
		public string									LicenseCheckoutErrorMessage	{get{return m_LicenseCheckoutErrorMessage;}}
		public GCClientLicenseBroker					LicenseBroker	{get{return m_License;}}
		/// <summary>
		/// True when ParentID is zero or negative, which is exactly when Initialize requests no
		/// executor.
		/// </summary>
		public bool										Dispatched      {get{return (m_cmdLineProcessor.ParentID <= 0);}}
		/// <summary>
		/// Same as the full overload with bNeedParent and bReleaseParent both true.
		/// </summary>
		public bool Initialize(string msgTitle, bool bSilent, Guid LicenseComponentID, API.GCStatusValues statusToUnlockOnLicenseCheckoutFailure)
		{
			return Initialize(msgTitle, bSilent, true, true, LicenseComponentID, statusToUnlockOnLicenseCheckoutFailure);
		}

        /// <summary>
        /// Project, environment and queue are opened only when their IDs are positive; otherwise
        /// the fields stay null. It is virtual so subclasses can add their own setup.
        /// </summary>
        protected virtual void PreLicenseCheckInit()
        {
            if (!m_bPreLicenseCheckInit)
            {
                m_iGCUtil = GCRepository.GetIGCUtility();
                m_iGCCreds = m_iGCUtil.EstablishCredentials(m_cmdLineProcessor.UserName, m_cmdLineProcessor.MachineName);
                m_iGCLocalCreds = m_iGCUtil.EstablishCredentials(m_cmdLineProcessor.UserName, System.Environment.MachineName);
                if (m_cmdLineProcessor.ProjectID > 0)
                    m_iGCProj = m_iGCUtil.OpenProject(m_cmdLineProcessor.ProjectID);
                if (m_cmdLineProcessor.EnvironmentID > 0)
                    m_iGCEnv = m_iGCUtil.OpenEnvironment(m_cmdLineProcessor.EnvironmentID);   
                m_gcChecklistChanger = new GCChecklistChanger(m_iGCLocalCreds);
                m_nMyID = m_iGCUtil.GetUniqueIDKey();
                if (m_cmdLineProcessor.QueueID > 0)
                    m_iQueue = m_iGCUtil.GetQueue(m_cmdLineProcessor.QueueID);   
                m_bPreLicenseCheckInit = true;
            }
        }


        /// <summary>
        /// Steps run in order: open objects, resolve entities, attach to the parent, check out the
        /// license, validate the queue. Any exception is caught and shown unless bSilent is set,
        /// and the method returns false.
        /// </summary>
        public virtual bool Initialize(string msgTitle, bool bSilent, bool bNeedParent, bool bReleaseParent, Guid LicenseComponentID, API.GCStatusValues statusToUnlockOnLicenseCheckoutFailure)
		{
			try
			{
                PreLicenseCheckInit();
				if (m_iQueue != null)
				{
					// The list is built before the license check because the failure path below
					// changes checklists and locks on all queued entities.
					m_alAllEntities = new ArrayList();
					foreach(API.IGCQueueItem qi in m_iQueue.Items)
					{
						m_alAllEntities.Add(m_iGCProj.FindEntityByID(qi.LayerID, qi.EntityID));
					}
				}
				if (m_cmdLineProcessor.ParentID > 0)
				{
					m_iGCExecutor = m_iGCUtil.GetExecutor(m_cmdLineProcessor.ParentID, m_nMyID, bNeedParent, bReleaseParent);
				}
				// Guid.Empty skips licensing entirely.
				if (LicenseComponentID != Guid.Empty)
				{
					m_License = new GCClientLicenseBroker(m_nMyID, m_iGCCreds, m_iGCUtil);
					string			strCheckoutMsg;	
					if (!m_License.CheckoutLicense(LicenseComponentID, out strCheckoutMsg, bSilent))
					{
						if (!bSilent)
							MessageBox.Show(strCheckoutMsg, msgTitle);
						m_bInitFailedDueToLicense = true;
						m_LicenseCheckoutErrorMessage = strCheckoutMsg;
						// On checkout failure with a queue, the step is marked INVALID with the
						// checkout message as its system note. The given status value is cleared
						// on every entity without its own notification, then one notification
						// fires and the queue is deleted.
						if (m_iQueue != null)
						{
							ChangeChecklist(ChecklistStep.Key, API.GCChecklistStatus.eGCCS_INVALID, "", strCheckoutMsg, false);
							SetLocks(statusToUnlockOnLicenseCheckoutFailure, false, false);
							m_iQueue.FireChangeNotificationForEntities(API.GCEntityChangeFlags.ALL, 0, 0);
							DeleteQueue();
						}
						return false;
					}
				}
				// These checks come after licensing, so a license failure is reported before a
				// missing or empty queue. Each case shows its own message.
				if (m_iQueue == null)
				{
					if (m_bInitFailsIfNoQueue)
					{
						if (!bSilent)
							MessageBox.Show(Strings.GetString("ERR_GetQueue"), msgTitle);
						return false;
					}
					else
						return true;
				}
				if (m_iQueue.Items.Count == 0)
				{
					if (m_bInitFailsIfNoQueue)
					{
						if (!bSilent)
							MessageBox.Show(Strings.GetString("ERR_EmptyQueue"), msgTitle);
						return false;
					}
					else
						return true;
				}
			}
			catch (Exception e)
			{
				if (!bSilent)
					MessageBox.Show("XCGarnoNoObjects::Initialize" + e.Message, msgTitle);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Queue-wide change by step key with an empty system note.
		/// </summary>
		public void ChangeChecklist(string stepKey, API.GCChecklistStatus checklistStatus, string note, bool bNotify)
		{
			ChangeChecklist(stepKey, checklistStatus, note, "", bNotify);
		}
		/// <summary>
		/// Looks up each entity's checklist by environment ID and its step by key. It then
		/// retargets the shared changer and applies the status. The changer's Checklist and Step
		/// are overwritten each time, and at most one queue notification fires after the loop.
		/// </summary>
		public void ChangeChecklist(string stepKey, API.GCChecklistStatus checklistStatus, string note, string systemNote, bool bNotify)
		{
			API.IGCChecklist							iChecklist = null;
			API.IGCChecklistStep						iStep = null;
			foreach(API.IGCEntity e in m_alAllEntities)
			{
				iChecklist = e.GetChecklistForEnvID(m_cmdLineProcessor.EnvironmentID);
				iStep = iChecklist.Steps.FindByKey(stepKey);
				m_gcChecklistChanger.Checklist = iChecklist;
				m_gcChecklistChanger.Step = iStep;
				m_gcChecklistChanger.ChangeStatus(checklistStatus, note, systemNote);
			}
			if (bNotify)
				m_iQueue.FireChangeNotificationForEntities(API.GCEntityChangeFlags.ALL, 0, 0);
		}
		/// <summary>
		/// Single-entity change: checklist by the environment's parent class ID, step by
		/// command-line StepID, notification only for this entity.
		/// </summary>
		public void ChangeChecklist(API.IGCEntity ie, API.GCChecklistStatus checklistStatus, string note, string systemNote, bool bNotify)
		{
			API.IGCChecklist iChecklist;
			
			iChecklist = ie.GetChecklistForEnvClassID(m_iGCEnv.ParentClass.ID);
			m_gcChecklistChanger.Checklist = iChecklist;
			m_gcChecklistChanger.Step = iChecklist.Steps[m_cmdLineProcessor.StepID];
			m_gcChecklistChanger.ChangeStatus(checklistStatus, note, systemNote);
			if (bNotify)
				ie.FireChangeNotification(API.GCEntityChangeFlags.ALL, 0, 0);
		}
		/// <summary>
		/// Like the overload above, but passes nOneOf through to ChangeStatus.
		/// </summary>
		public void ChangeChecklist(API.IGCEntity ie, API.GCChecklistStatus checklistStatus, string note, string systemNote, int nOneOf, bool bNotify)
		{
			API.IGCChecklist iChecklist;
			
			iChecklist = ie.GetChecklistForEnvClassID(m_iGCEnv.ParentClass.ID);
			m_gcChecklistChanger.Checklist = iChecklist;
			m_gcChecklistChanger.Step = iChecklist.Steps[m_cmdLineProcessor.StepID];
			m_gcChecklistChanger.ChangeStatus(checklistStatus, note, systemNote, nOneOf);
			if (bNotify)
				ie.FireChangeNotification(API.GCEntityChangeFlags.ALL, 0, 0);
		}
		/// <summary>
		/// Queue-wide change using StepID instead of a key, with nOneOf passed through.
		/// </summary>
		public void ChangeChecklist(API.GCChecklistStatus checklistStatus, string note, string systemNote, int nOneOf, bool bNotify)
		{
			API.IGCChecklist							iChecklist = null;
			
			foreach(API.IGCEntity e in m_alAllEntities)
			{
				iChecklist = e.GetChecklistForEnvID(m_cmdLineProcessor.EnvironmentID);
				m_gcChecklistChanger.Checklist = iChecklist;
				m_gcChecklistChanger.Step = iChecklist.Steps[m_cmdLineProcessor.StepID];
				m_gcChecklistChanger.ChangeStatus(checklistStatus, note, systemNote, nOneOf);
			}
			if (bNotify)
				m_iQueue.FireChangeNotificationForEntities(API.GCEntityChangeFlags.ALL, 0, 0);
		}
		/// <summary>
		/// Queue-wide change using StepID, without nOneOf.
		/// </summary>
		public void ChangeChecklist(API.GCChecklistStatus checklistStatus, string note, string systemNote, bool bNotify)
		{
			API.IGCChecklist							iChecklist = null;
			
			foreach(API.IGCEntity e in m_alAllEntities)
			{
				iChecklist = e.GetChecklistForEnvID(m_cmdLineProcessor.EnvironmentID);
				m_gcChecklistChanger.Checklist = iChecklist;
				m_gcChecklistChanger.Step = iChecklist.Steps[m_cmdLineProcessor.StepID];
				m_gcChecklistChanger.ChangeStatus(checklistStatus, note, systemNote);
			}
			if (bNotify)
				m_iQueue.FireChangeNotificationForEntities(API.GCEntityChangeFlags.ALL, 0, 0);
		}
		/// <summary>
		/// True only when the keyed step in the entity's checklist for the environment's parent
		/// class is COMPLETE.
		/// </summary>
		public bool StepIsComplete(API.IGCEntity ie, string stepKey)
		{
			API.IGCChecklist							iChecklist;
			API.IGCChecklistStep						iStep;
			
			iChecklist = ie.GetChecklistForEnvClassID(m_iGCEnv.ParentClass.ID);
			iStep = iChecklist.Steps.FindByKey(stepKey);
			return (API.GCChecklistStatus.eGCCS_COMPLETE == iStep.Status);
		}
		/// <summary>
		/// Applies the status value to each entity and writes each one. If an exception occurs, it
		/// shows it and makes one attempt with the opposite bLock over all entities, undoing those
		/// already written. For example, SetLocks(s, true, n) failing at the third entity calls
		/// SetLocks(s, false, n). If that also throws, the guard stops further recursion and the
		/// finally resets it. Returns false after any failure.
		/// </summary>
		public bool SetLocks(API.GCStatusValues status, bool bLock, bool bNotify)
		{
			try
			{
				foreach(API.IGCEntity e in m_alAllEntities)
				{
					e.SetStatusValue(status, bLock, 0, m_iGCCreds);
					e.Write();
				}
				if (bNotify)
					m_iQueue.FireChangeNotificationForEntities(API.GCEntityChangeFlags.ALL, 0, 0);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "XCGCObjects::SetLocks");
				if (!m_bRevertingLocks)
				{
					m_bRevertingLocks = true;
					try { SetLocks(status, !bLock, bNotify); }
					finally { m_bRevertingLocks = false; }
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// For each entity, picks the best file of the type and skips it if no path came back. The
		/// entity is written only when marking reports a change.
		/// </summary>
		public virtual void MarkPhysicalFilesAsValid(API.GCPhysicalFileType fileType, bool bMarkOthersAsInvalid)
		{
			string			dataFilePathname, thumbPathname, browsePathname;
			foreach(API.IGCEntity ie in m_alAllEntities)
			{
				dataFilePathname = Shared.GCFileUtility.GetBestFileForEntity(ie, fileType, out thumbPathname, out browsePathname);
				if ("" != dataFilePathname)
					if (ie.PhysicalFileMarkAsValid(fileType, 0, dataFilePathname, bMarkOthersAsInvalid))
						ie.Write();
			}
		}
		/// <summary>
		/// Static single-entity form of the same rule, usable without an XCGCObjects instance.
		/// </summary>
		public static void MarkPhysicalFileForEntityAsValid(API.IGCEntity e, API.GCPhysicalFileType fileType, bool bMarkOthersAsInvalid)
		{
			string			dataFilePathname, thumbPathname, browsePathname;

			dataFilePathname = Shared.GCFileUtility.GetBestFileForEntity(e, fileType, out thumbPathname, out browsePathname);
			if ("" != dataFilePathname)
				if (e.PhysicalFileMarkAsValid(fileType, 0, dataFilePathname, bMarkOthersAsInvalid))
					e.Write();
		}
		public bool GetEntityTypeMix(int cantMixThisTypeID, out API.IGCEntity e1, out API.IGCEntity e2)
		{
			return GetEntityTypeMix(m_alAllEntities, cantMixThisTypeID, out e1, out e2);
		}
		/// <summary>
		/// Returns true when all entities share one type. e1 is the first entity; e2 is the latest
		/// one whose type differs from e1. Scanning continues past a mismatch unless e1 or e2 has
		/// cantMixThisTypeID. For types [5,5,7,9] with cantMix 9, e2 becomes the 7 and then the 9,
		/// then the loop breaks and returns false. An empty list gives two nulls and true.
		/// </summary>
		public static bool GetEntityTypeMix(ArrayList alEntities, int cantMixThisTypeID, out API.IGCEntity e1, out API.IGCEntity e2)
		{
			e1 = null;
			e2 = null;
			foreach(API.IGCEntity e in alEntities)
			{
				if (e1 == null)
					e1 = e;
				else if (e.EntityTypeID != e1.EntityTypeID)
				{
					e2 = e;
					if (cantMixThisTypeID == e1.EntityTypeID ||
						cantMixThisTypeID == e2.EntityTypeID)
						break;
				}
			}
			return (e2 == null);
		}
		/// <summary>
		/// Resolves each queue item against the project first, then applies the same rule.
		/// </summary>
		public static bool GetEntityTypeMix(API.IGCQueue iQueue, int cantMixThisTypeID, API.IGCProject iProj, out API.IGCEntity e1, out API.IGCEntity e2)
		{
			ArrayList									alEntities = new ArrayList();

			foreach(API.IGCQueueItem qi in iQueue.Items)
			{
				alEntities.Add(iProj.FindEntityByID(qi.LayerID, qi.EntityID));
			}
			return GetEntityTypeMix(alEntities, cantMixThisTypeID, out e1, out e2);
		}
		/// <summary>
		/// Clears the queue reference before deleting, so later code sees no queue. The delete uses
		/// the command-line QueueID, and its errors are ignored so Dispose can go on.
		/// </summary>
		private void DeleteQueue()
		{
			m_iQueue = null;
			try
			{
				int				queueID = m_cmdLineProcessor.QueueID;
				if (queueID > 0)
					m_iGCUtil.DeleteQueue(queueID);
			}
			catch {}
		}
		/// <summary>
		/// Releases in order: queue, licenses, command-line credentials, utility. Each field is
		/// nulled once handled.
		/// </summary>
		public virtual void Dispose()
		{
			DeleteQueue();
			if (m_License != null)
			{
				m_License.CheckinLicenses();
				m_License = null;
			}
			if (m_iGCCreds != null)
			{
				m_iGCCreds.Dispose();
				m_iGCCreds = null;
			}
			if (m_iGCUtil != null)
			{
				m_iGCUtil.Dispose();
				m_iGCUtil = null;
			}
		}
        /// <summary>
        /// Finds the layer type named "PROJECT" in "GC", filters project layers by it and returns
        /// the first. The filtered collection is disposed after that layer is taken.
        /// </summary>
        public API.IGCLayer GetProjectLayer()
        {
			API.IGCLayerType          iLayerType;        
			iLayerType = GCRepository.GetIGCLayerTypesCollection(m_iGCCreds).FindByName("PROJECT", "GC");
			API.IGCLayersCollection   iLayers = m_iGCProj.Layers.FindByType(iLayerType.ID); 
			API.IGCLayer              iLayer = iLayers[0];          
			iLayers.Dispose();
			iLayers = null;
            return iLayer;
        }
	}
	/// <summary>
	/// Status record for a long run. If entity creation fails, every method returns without effect.
	/// Call the constructor first, then UpdateStatus/UpdateError as work proceeds, and end with
	/// FinalStatus or FinalError.
	/// </summary>
	public class ProcessingEntity
	{
		protected API.IGCEntity						m_iGCProcEnt;
		protected API.IGCExtendedInfo				m_statusExtInfo;
		protected API.IGCLayer						m_iLayer;
		protected API.IGCCredentials				m_iCreds;
		/// <summary>
		/// Starts as complete; UpdateError switches it to error, which FinalStatus then applies.
		/// </summary>
		protected API.GCTransitionState				m_gcFinalState;

		/// <summary>
		/// Creates an entity of the type found by name and puts it in the waiting state. It seeds
		/// start time, no end time, zero of nNumEntries complete and empty messages, then writes
		/// and notifies the layer.
		/// </summary>
		public ProcessingEntity(API.IGCLayer iLayer, API.IGCCredentials iCreds, int nNumEntries, string name, string descr)

		{
			m_iLayer = iLayer;
			m_iCreds = iCreds;
			API.IGCEntityTypesCollection  ieTypes;
			ieTypes = GCRepository.GetIGCEntityTypesCollection(iCreds);
			int							entityTypeID;
			entityTypeID = ieTypes.FindByName("Non-Graphic Data", "Processing Status").ID;
			// Creation errors are swallowed; a null entity makes this object inert.
			try
			{
				m_iGCProcEnt = m_iLayer.CreateEntity(entityTypeID, iCreds);
			}
			catch
			{
			}
			if (m_iGCProcEnt == null)
				return;
			m_gcFinalState = API.GCTransitionState.eGCTS_PROCESSING_COMPLETE;
			m_iGCProcEnt.Name = name;
			m_iGCProcEnt.Description = descr;
			m_iGCProcEnt.SetTransitionState(API.GCTransitionState.eGCTS_PROCESS_WAITING, 0);

			m_statusExtInfo = m_iGCProcEnt.ExtendedInfo;
			m_statusExtInfo["Username"] = m_iCreds.UserName;
			m_statusExtInfo["StartTime"] = System.DateTime.Now;
			m_statusExtInfo["EndTime"] = Shared.GCDefinitions.GCNoDateTime;
			m_statusExtInfo["CompleteCount"] = 0;
			m_statusExtInfo["TotalCount"] = nNumEntries;
			m_statusExtInfo["ErrorMessage"] = "";
			m_statusExtInfo["StatusMessage"] = "";
            // The extended info is assigned back after editing so the write includes the changes.
            m_iGCProcEnt.ExtendedInfo = m_statusExtInfo;
			m_iGCProcEnt.Write();
			m_iLayer.FireNotification(API.GCEvent.eGCDBLayerPropertyChanged, 0, 0);
		}

		/// <summary>
		/// CompleteCount is set to nEntry as given, not incremented. Each message is appended with
		/// a newline, so "a" then "b" gives "a\nb\n". Only a write happens here, with no layer
		/// notification.
		/// </summary>
		public void UpdateStatus(int nEntry, string strStatus)
		{
			if (m_iGCProcEnt == null)
				return;
			m_statusExtInfo["CompleteCount"] = nEntry;
			m_statusExtInfo["StatusMessage"] = m_statusExtInfo["StatusMessage"] + strStatus + Environment.NewLine;
			m_iGCProcEnt.ExtendedInfo = m_statusExtInfo;
			m_iGCProcEnt.Write();
		}

		/// <summary>
		/// Same as UpdateStatus for the error text, and it also marks the final state as error.
		/// </summary>
		public void UpdateError(int nEntry, string strError)
		{
			if (m_iGCProcEnt == null)
				return;
			m_gcFinalState = API.GCTransitionState.eGCTS_PROCESSING_ERROR;
			m_statusExtInfo["CompleteCount"] = nEntry;
			m_statusExtInfo["ErrorMessage"] = m_statusExtInfo["ErrorMessage"] + strError + Environment.NewLine;
			m_iGCProcEnt.ExtendedInfo = m_statusExtInfo;
			m_iGCProcEnt.Write();
		}

		/// <summary>
		/// Stamps the end time and appends strMsg without a newline. It moves to the stored final
		/// state, which is error if UpdateError ran earlier, then writes and notifies the layer.
		/// </summary>
		public void FinalStatus(string strMsg)
		{
			if (m_iGCProcEnt == null)
				return;
			m_statusExtInfo["EndTime"] = System.DateTime.Now;
			m_statusExtInfo["StatusMessage"] += strMsg;
			m_iGCProcEnt.ExtendedInfo = m_statusExtInfo;
			m_iGCProcEnt.SetTransitionState(m_gcFinalState, 0);
			m_iGCProcEnt.Write();
			m_iLayer.FireNotification(API.GCEvent.eGCDBLayerPropertyChanged, 0, 0);
		}

		/// <summary>
		/// Ends in the error state whatever the earlier calls set.
		/// </summary>
		public void FinalError(string strMsg)
		{
			if (m_iGCProcEnt == null)
				return;
			m_statusExtInfo["EndTime"] = System.DateTime.Now;
			m_statusExtInfo["ErrorMessage"] += strMsg;
			m_iGCProcEnt.ExtendedInfo = m_statusExtInfo;
			m_iGCProcEnt.SetTransitionState(API.GCTransitionState.eGCTS_PROCESSING_ERROR, 0);
			m_iGCProcEnt.Write();
			m_iLayer.FireNotification(API.GCEvent.eGCDBLayerPropertyChanged, 0, 0);
		}
	}

	/// <summary>
	/// WinForms MenuItem carrying command info built with an empty second array, no date, both
	/// flags false and no lock action.
	/// </summary>
	public class GCDotNetMenuItem : MenuItem
	{
		private CALTEVO.Repository.Shared.GCCommandInfo							    m_commandInfo;
		private int																    m_nInternalID;
		private bool															    m_bSystemSupplied;
		public GCDotNetMenuItem(int nID, string strText, EventHandler ehClick, string strCommandID, string strCommandParam1, string[] strUserGroups, bool bSystemSupplied)
			: base(strText, ehClick)
		{
			m_nInternalID = nID;
			m_bSystemSupplied = bSystemSupplied;
			m_commandInfo = new Shared.GCCommandInfo(strCommandID, strCommandParam1, strUserGroups, new string[0], Shared.GCDefinitions.GCNoDateTime, false, false, API.GCEntityLockAction.eLockNone);
		}
		/// <summary>
		/// Command info text, then lines for the internal ID and the system flag.
		/// </summary>
		public override string ToString()
		{
			return m_commandInfo.ToString() + "Internal Menu Entry ID: " + m_nInternalID.ToString() + Environment.NewLine
				+ "System: " + m_bSystemSupplied.ToString() + Environment.NewLine;
		}
		public Shared.GCCommandInfo CommandInfo  {get{return m_commandInfo;}}								
		public int InternalID		   {get{return m_nInternalID;}}
		public bool SystemSupplied	   {get{return m_bSystemSupplied;}}
	}
	
	/// <summary>
	/// Same data and text as GCDotNetMenuItem, without a menu-item base class.
	/// </summary>
	public class GCInfragisticMenuItem
	{
		private Shared.GCCommandInfo				    m_commandInfo;
		private int									    m_nInternalID;
		private bool								    m_bSystemSupplied;
		public GCInfragisticMenuItem(int nID, string strCommandID, string strCommandParam1, string[] strUserGroups, bool bSystemSupplied)
		{
			m_nInternalID = nID;
			m_bSystemSupplied = bSystemSupplied;
			m_commandInfo = new Shared.GCCommandInfo(strCommandID, strCommandParam1, strUserGroups, new string[0], Shared.GCDefinitions.GCNoDateTime, false, false, API.GCEntityLockAction.eLockNone);
		}
		public override string ToString()
		{
			return m_commandInfo.ToString() + "Internal Menu Entry ID: " + m_nInternalID.ToString() + Environment.NewLine
				+ "System: " + m_bSystemSupplied.ToString() + Environment.NewLine;
		}
		public Shared.GCCommandInfo CommandInfo  {get{return m_commandInfo;}}								
		public int InternalID		   {get{return m_nInternalID;}}
		public bool SystemSupplied	   {get{return m_bSystemSupplied;}}
	}
	/// <summary>
	/// Plain holder for one menu click's state; the constructor fills it through the public
	/// setters.
	/// </summary>
	public class GarnoNoMenuClickData
	{
		private object m_MainFrame;
		private int m_nMenuClickID;
		private API.GCCommandStatus m_CommandStatus;
		private API.GCCommandStatus m_PrevCommandStatus;
		private object m_outputPrevCmdParams;
		private bool m_bCommandAvailable;
		private Shared.GCCommandInfo m_commandInfo;

		public GarnoNoMenuClickData(object mainFrame, int nMenuID, API.GCCommandStatus commandStatus, API.GCCommandStatus prevCommandStatus, object outputPrevCmdParams, bool bCommandAvailable, Shared.GCCommandInfo commandInfo)
		{
			MainFrame = mainFrame;
			MenuID = nMenuID;
			CommandStatus = commandStatus;
			PreviousCommandStatus = prevCommandStatus;
			OutputPreviousCommandParams = outputPrevCmdParams;
			CommandAvailable = bCommandAvailable;
			CommandInfo = commandInfo;
		}

		public Shared.GCCommandInfo CommandInfo	{set{m_commandInfo = value;} get{return m_commandInfo;}}
		public bool CommandAvailable			{set{m_bCommandAvailable = value;} get{return m_bCommandAvailable;}}
		public object OutputPreviousCommandParams{set{m_outputPrevCmdParams = value;} get{return m_outputPrevCmdParams;}}
		public API.GCCommandStatus  CommandStatus {set{m_CommandStatus = value;} get{return m_CommandStatus;}}
		public API.GCCommandStatus PreviousCommandStatus {set{m_PrevCommandStatus = value;} get{return m_PrevCommandStatus;}}
		public object MainFrame					{set{m_MainFrame = value;} get{return m_MainFrame;}}
		public int MenuID						{set{m_nMenuClickID = value;} get{return m_nMenuClickID;}}

	}


}
