using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections;
using CALTEVO.Repository;
using CALTEVO.Repository.Shared;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Actions;

namespace CALTEVO.Repository.Client
{
    public class GCChecklistChanger
    {
        new private bool m_bPerformFullChecks = true;
        private ChecklistChangerUnlockDelegate m_UnlockDelegate = null;

        public GCChecklistChanger(IGCCredentials creds)
        {
            m_creds = creds;
            m_bInteractive = false;
            m_mainFrame = null;
            m_iGCInputQueue = null;
            m_bMultiProcess = false;
            m_iGCUtility = null;
            m_ClientExecutor = null;
            m_LicenseBroker = null;
            m_bPerformFullChecks = true;
            m_iGCCommands = GCRepository.GetIGCCommandDefinitionsCollection(m_creds);
        }
        public GCChecklistChanger(IGCCredentials creds, bool bInteractive)
        {
            m_creds = creds;
            m_bInteractive = bInteractive;
            m_bPerformFullChecks = true;
            m_iGCCommands = GCRepository.GetIGCCommandDefinitionsCollection(m_creds);
        }
        public GCChecklistChanger(IGCCredentials creds, bool bInteractive, bool bPerformFullChecks)
        {
            m_creds = creds;
            m_bInteractive = bInteractive;
            m_bPerformFullChecks = bPerformFullChecks;
            m_iGCCommands = GCRepository.GetIGCCommandDefinitionsCollection(m_creds);
        }
        public WaitCallback ChecklistCallback
        {
            get { return m_checklistCallFunc; }
            set { m_checklistCallFunc = value;  }
        }
        public IGCExecutor Executor
        {
            set { m_RepositoryExecutor = value; }
        }
        public object MainFrame
        {
            set { m_mainFrame = value; }
        }
        public GCClientExecutor ClientExecutor
        {
            set { m_ClientExecutor = value; }
        }
        public GCClientLicenseBroker ClientLicenseBroker
        {
            set { m_LicenseBroker = value; }
        }
        public int SessionID
        {
            get { return m_nSessionID;  }
            set { m_nSessionID = value;  }
        }
        public ChecklistChangerUnlockDelegate UnlockDelegate
        {
            get { return m_UnlockDelegate; }
            set { m_UnlockDelegate = value; }
        }
        public IGCUtility Utility
        {
            set 
            { 
                m_iGCUtility = value;
                if (null != m_iGCUtility)
                {
                    m_bFloatingServer = m_iGCUtility.FloatingServerLicense;
                }
            }
        }
        public IGCChecklist Checklist
        {
            set 
            { 
                m_iGCList = value;
                m_iGCStep = null;
                m_iGCInputQueue = null;
                m_bMultiProcess = false;
                Reevaluate();
            }
        }
        public IGCChecklistStep Step
        {
            set 
            {
                m_iGCStep = value;
                if (null != m_iGCStep)
                {
                    m_iGCStep.PrivateGetInfo(out m_stepStatus, out m_nStepNumber, out m_nStepIndex, out m_nChecklistStepDefinitionID, out m_UserOrGroupNames, out m_bOptional, out m_bUserModifiable);
                    if (m_nPreviousChecklistStepDefinitionID != m_nChecklistStepDefinitionID || null == m_stepActions)
                    {
                        m_stepActions = m_iGCStep.Actions as ChecklistActions;
                        m_nPreviousChecklistStepDefinitionID = m_nChecklistStepDefinitionID;
                    }
                }
                Reevaluate();
            }
        }
        public IGCQueue InputQueue
        {
            set
            { 
                m_iGCInputQueue = value;
                m_bMultiProcess = false;
            }
        }
        public bool MultiEditMode
        {
            get { return m_bMultiProcess;  }
            set { m_bMultiProcess = value; }
        }
        public bool Interactive
        {
            set 
            {
                m_bInteractive = value; 
                Reevaluate();
            }
        }
        public bool RequiresUndo
        {
            get { return m_bRequiresUndo; }
        }
        public bool StepModifiable
        {
            get { return m_bStepModifiable; }
        }
        public bool StepModifiableMulti
        {
            get { return m_bStepModifiableMulti; }
        }
        public bool CanSetToInProgress
        {
            get { return m_bCanSetToInProgress; }
        }
        public bool CanSetToPending
        {
            get { return m_bCanSetToInProgress; }
        }
        public bool CanSetToNotStarted
        {
            get { return m_bCanSetToNotStarted; }
        }
        public bool CanSetToSuspended
        {
            get { return m_bCanSetToSuspended; }
        }
        public bool CanSetToInProgressMulti
        {
            get { return m_bCanSetToInProgressMulti; }
        }
        public bool CanSetToInProgressDistribute
        {
            get { return m_bCanSetToInProgressDistribute; }
        }
        public bool CanSetToNotStartedMulti
        {
            get { return m_bCanSetToNotStartedMulti; }
        }
        public bool CanSetToSuspendedMulti
        {
            get { return m_bCanSetToSuspendedMulti; }
        }
        public bool IsQueueNeeded(IGCQueue iGCInputQueue, bool bMultiMode)
        {
            bool bIsQueueNeeded = false;

            if ((null != m_iGCUtility) && (null != iGCInputQueue))
            {
                bIsQueueNeeded = m_iGCUtility.IsQueueNeeded(iGCInputQueue, bMultiMode);
            }
            return bIsQueueNeeded;
        }
        public bool CanSetToStatus(GCChecklistStatus gcNewStatus)
        {
            switch (gcNewStatus)
            {
                case GCChecklistStatus.GCCL_NOT_STARTED:
                    return CanSetToNotStarted;
                case GCChecklistStatus.GCCL_PENDING:
                    return CanSetToPending;
                case GCChecklistStatus.GCCL_IN_PROGRESS:
                    return CanSetToInProgress;
                case GCChecklistStatus.GCCL_SUSPENDED:
                    return CanSetToSuspended;
                case GCChecklistStatus.GCCL_COMPLETE:
                    return CanSetToComplete;
                case GCChecklistStatus.GCCL_EXCEPTION:
                    return CanSetToException;
                default:
                    return false;
            }
        }

        public bool CanSetToComplete
        {
            get { return m_bCanSetToComplete; }
        }
        public bool CanSetToException
        {
            get { return m_bCanSetToException; }
        }
        public bool CanSetToCompleteMulti
        {
            get { return m_bCanSetToCompleteMulti; }
        }
        public bool CanSetToExceptionMulti
        {
            get { return m_bCanSetToExceptionMulti; }
        }
        public bool ChangeStatus(GCChecklistStatus gcNewStatus, string strNote, string strSystemMessage, bool bSuppressFireCommand,
                                 out GCEntityLockAction actionPerformed, int nOneOfManyCount, string[] strMachines, DateTime executeTime, bool bOverrideSplitQueue,
                                 int nAuxInputQueueID)
        {
            bool bLAUNCHED = false;
            actionPerformed = GCEntityLockAction.nothing;

            if (null == m_creds)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoCredentials"));
            }
            if (null == m_iGCList)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoChecklist"));
            }
            if (null == m_iGCStep)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoChecklistStep"));
            }
            if (m_stepStatus != gcNewStatus)
            {
                ChecklistCommand fireCmd = null, prevUndoCmd = null;
                GCClientScriptData[] aucScriptData = null;
                GCEntityLockAction gcActionToPerform = GCEntityLockAction.nothing;
                int nActionTimeout = 0;

                switch (gcNewStatus)
                {
                    case GCChecklistStatus.GCCL_NOT_STARTED:
                        if (!m_bCanSetToNotStarted)
                        {
                            throw new GCRepositoryException(Strings.GetString("ERR_CannotSetStatusToNOT_STARTED"));
                        }
                        switch (m_stepStatus)
                        {
                            case GCChecklistStatus.GCCL_IN_PROGRESS:
                                if (m_stepActions.INPROGRESS.Undo)
                                {
                                    prevUndoCmd = m_stepActions.INPROGRESS.UndoCommand;
                                }
                                break;
                            case GCChecklistStatus.GCCL_COMPLETE:
                                if (m_stepActions.COMPLETE.Undo)
                                {
                                    prevUndoCmd = m_stepActions.COMPLETE.UndoCommand;
                                }
                                break;
                            case GCChecklistStatus.GCCL_EXCEPTION:
                                prevUndoCmd = m_stepActions.EXCEPTION.NOTSTARTEDUndoCommand;
                                break;
                        }
                        break;
                    case GCChecklistStatus.GCCL_PENDING:
                    case GCChecklistStatus.GCCL_IN_PROGRESS:
                        if (!m_bCanSetToInProgress)
                        {
                            throw new GCRepositoryException(Strings.GetString("ERR_CannotSetStatusToIN_PROGRESS"));
                        }
                        fireCmd = m_stepActions.INPROGRESS.FireCommand;
                        switch (m_stepStatus)
                        {
                            case GCChecklistStatus.GCCL_COMPLETE:
                                if (m_stepActions.COMPLETE.Undo)
                                {
                                    prevUndoCmd = m_stepActions.COMPLETE.UndoCommand;
                                }
                                break;
                            case GCChecklistStatus.GCCL_EXCEPTION:
                                prevUndoCmd = m_stepActions.EXCEPTION.INPROGRESSUndoCommand;
                                break;
                        }
                        if (m_bInteractive)
                        {
                            if ((null != fireCmd) && (null != fireCmd.CommandDefinition))
                            {
                                gcNewStatus = GCChecklistStatus.GCCL_PENDING;
                            }
                            else
                            {
                                gcNewStatus = GCChecklistStatus.GCCL_IN_PROGRESS;
                            }
                            if (null != fireCmd.CommandDefinition)
                            {
                                gcActionToPerform = fireCmd.CommandDefinition.LockAction;
                                nActionTimeout = fireCmd.CommandDefinition.LockActionTimeout;
                            }
                        }
                        break;
                    case GCChecklistStatus.GCCL_SUSPENDED:
                        if (!m_bCanSetToSuspended)
                        {
                            throw new GCRepositoryException(Strings.GetString("ERR_CannotSetStatusToSUSPENDED"));
                        }
                        fireCmd = m_stepActions.SUSPENDED.FireCommand;
                        if (null != fireCmd.CommandDefinition)
                        {
                            gcActionToPerform = fireCmd.CommandDefinition.LockAction;
                            nActionTimeout = fireCmd.CommandDefinition.LockActionTimeout;
                        }
                        switch (m_stepStatus)
                        {
                            case GCChecklistStatus.GCCL_COMPLETE:
                                if (m_stepActions.COMPLETE.Undo)
                                {
                                    prevUndoCmd = m_stepActions.COMPLETE.UndoCommand;
                                }
                                break;
                            case GCChecklistStatus.GCCL_EXCEPTION:
                                prevUndoCmd = m_stepActions.EXCEPTION.NOTSTARTEDUndoCommand;
                                break;
                        }
                        break;
                    case GCChecklistStatus.GCCL_COMPLETE:
                        if (!m_bCanSetToComplete)
                        {
                            throw new GCRepositoryException(Strings.GetString("ERR_CannotSetStatusToCOMPLETE"));
                        }
                        fireCmd = m_stepActions.COMPLETE.FireCommand;
                        if (null != fireCmd.CommandDefinition)
                        {
                            gcActionToPerform = fireCmd.CommandDefinition.LockAction;
                            nActionTimeout = fireCmd.CommandDefinition.LockActionTimeout;
                        }
                        break;
                    case GCChecklistStatus.GCCL_EXCEPTION:
                        if (!m_bCanSetToException)
                        {
                            throw new GCRepositoryException(Strings.GetString("ERR_CannotSetStatusToEXCEPTION"));
                        }
                        fireCmd = m_stepActions.EXCEPTION.FireCommand;
                        if (null != fireCmd.CommandDefinition)
                        {
                            gcActionToPerform = fireCmd.CommandDefinition.LockAction;
                            nActionTimeout = fireCmd.CommandDefinition.LockActionTimeout;
                        }
                        break;
                }

                string[] strRolenames = new string[0];
                bool bRunScript = false;

                if ((null != fireCmd) && (null != fireCmd.CommandDefinition))
                {
                    if ((strRolenames.Length > 0) && (!m_creds.Validate(strRolenames)))
                    {
                        throw new GCRepositoryException(Strings.GetString("ERR_NoPermissionsCommand"));
                    }
                    if ((null != m_mainFrame) && (null != m_checklistCallFunc) && (null != m_RepositoryExecutor))
                    {
                        if (m_RepositoryExecutor.ClientNeedsParent)
                        {
                            throw new GCRepositoryException(Strings.GetString("ERR_AlreadyRunningCommand"));
                        }
                        bRunScript = true;
                    }
                }

                if (m_nStepNumber > 0)
                {
                    m_iGCList.PrivateStatusRollback(m_nStepIndex, strNote, strSystemMessage, GCChecklistStatus.GCCL_NOT_STARTED, nOneOfManyCount, m_creds);
                }


                int nMyActionResult;

                nMyActionResult = m_iGCStep.PrivateStatus(gcNewStatus, strNote, strSystemMessage, m_iGCList, nOneOfManyCount, (int)gcActionToPerform, nActionTimeout, m_creds, m_nSessionID);
                if (-1 == nMyActionResult)
                {
                    if (null == m_UnlockDelegate)
                    {
                        // try again but with no action timeout
                        m_iGCStep.PrivateStatus(gcNewStatus, strNote, strSystemMessage, m_iGCList, nOneOfManyCount, (int)gcActionToPerform, 0, m_creds, m_nSessionID);
                    }
                    else
                    {
                        if (m_UnlockDelegate(0, m_iGCList.EntityID) >= 0)
                        {
                            m_iGCStep.PrivateStatus(gcNewStatus, strNote, strSystemMessage, m_iGCList, nOneOfManyCount, (int)gcActionToPerform, -nActionTimeout, m_creds, m_nSessionID);
                        }
                        else
                        {
                            MessageBox.Show("Unlock Delegate failed for entity " + m_iGCList.EntityID);
                            m_iGCStep.PrivateStatus(gcNewStatus, strNote, strSystemMessage, m_iGCList, nOneOfManyCount, (int)gcActionToPerform, 0, m_creds, m_nSessionID);
                        }
                    }
                }


                m_stepStatus = gcNewStatus;
                Reevaluate();

                actionPerformed = gcActionToPerform;

                if (false == bSuppressFireCommand)
                {      
                    if (bRunScript)
                    {
                        string strLaunchParameters = fireCmd.AdditionalParameters;

                        if ((null != m_iGCInputQueue) && (null != m_iGCUtility))
                        {
                            IGCQueue iGCCopyQueue;
                            IGCQueueItem iGCQueueItem;
                            int nIdx;

                            iGCCopyQueue = m_iGCUtility.CreateQueue(GCQueueType.GCQT_CHECKLIST_PROCESSING, 0, true, false);
                            iGCCopyQueue.ProjectID = m_iGCInputQueue.ProjectID;
                            iGCCopyQueue.Name = "Checklist Processing Queue for Command <" + fireCmd.CommandDefinition.CommandTag + ">";
                            if (m_bMultiProcess)
                            {
                                iGCCopyQueue.CopyFrom(m_iGCInputQueue);
                            }
                            else
                            {
                                nIdx = m_iGCInputQueue.Items.CurrentIndex;   
                                iGCQueueItem = new GCQueueItem(m_iGCInputQueue.Items[nIdx]);
                                iGCCopyQueue.Items.Add(iGCQueueItem);
                            }
                            strLaunchParameters += " -q " + iGCCopyQueue.ID;
                        }
                        strLaunchParameters +=  " -s " + m_nStepIndex;
                        if (nAuxInputQueueID > 0)
                        {
                            strLaunchParameters += " -a " + nAuxInputQueueID;
                        }

                        ThreadPool.QueueUserWorkItem(new WaitCallback(m_checklistCallFunc), 
                                                      new GarnoNoMenuClickData(m_mainFrame, -1,  
                                                                              GCCommandStatus.GCCS_LAUNCHED, 
                                                                              GCCommandStatus.GCCS_LAUNCHED,
                                                                              null,
                                                                              false,
                                                                              new GCCommandInfo(fireCmd.CommandDefinition.CommandTag,
                                                                                                strLaunchParameters,
                                                                                                strRolenames,
                                                                                                strMachines, 
                                                                                                executeTime,
                                                                                                ((false == bOverrideSplitQueue) && fireCmd.EnableSplitQueue && fireCmd.CommandDefinition.SupportsSplitQueueWhenDispatched),
                                                                                                fireCmd.CommandDefinition.AutoCacheWhenDispatched,
                                                                                                gcActionToPerform)));
                        bLAUNCHED = true;
                    }
                }
            }
            return bLAUNCHED;
        }
        public void UndoStatus(GCChecklistStatus gcNewStatus, GCEntityLockAction actionToUndo)
        {
            if (actionToUndo == GCEntityLockAction.lock_specific)
            {
                actionToUndo = GCEntityLockAction.unlock_specific;
            }
            else if (actionToUndo == GCEntityLockAction.lock_notify)
            {
                actionToUndo = GCEntityLockAction.unlock_notify;
            }
            m_iGCStep.PrivateStatus(gcNewStatus, "", "", m_iGCList, 1, (int)actionToUndo, 0, m_creds, m_nSessionID);
        }
        public IGCCommandDefinition GetIGCCommandDefinitionForFireOption(GCChecklistStatus gcNewStatus)
        {
            ChecklistCommand cklCmd = GetChecklistCommandForFireOption(gcNewStatus);

            if ((null != cklCmd) && (null != cklCmd.CommandDefinition))
            {
                return cklCmd.CommandDefinition;
            }
            return null;
        }
        public ChecklistCommand GetChecklistCommandForFireOption(GCChecklistStatus gcNewStatus)
        {
            if (gcNewStatus == GCChecklistStatus.GCCL_IN_PROGRESS)
            {
                ChecklistCommand fireCmd = null;

                switch (gcNewStatus)
                {
                    case GCChecklistStatus.GCCL_IN_PROGRESS:
                        {
                            if (!m_bCanSetToInProgress)
                            {
                                throw new GCRepositoryException(Strings.GetString("ERR_CannotSetStatusToIN_PROGRESS"));
                            }
                            fireCmd = m_stepActions.INPROGRESS.FireCommand;
                        }
                        break;
                }
                return fireCmd;
            }
            return null;
        }
        public void ValidateFireOption(GCChecklistStatus gcNewStatus, bool bIsInDispatchMode)
        {
            if (null == m_creds)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoCredentials"));
            }
            if (null == m_iGCList)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoChecklist"));
            }
            if (null == m_iGCStep)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoChecklistStep"));
            }
            if (m_stepStatus == gcNewStatus)
            {
                // no work to do
                return;
            }

            ChecklistCommand fireCmd = GetChecklistCommandForFireOption(gcNewStatus);

            if (null == fireCmd)
            {
                return;
            }
            if ((null != fireCmd) && (null != fireCmd.CommandDefinition))
            {
                if (m_UserOrGroupNames.Length > 0 && !m_creds.Validate(m_UserOrGroupNames))
                {
                    throw new GCRepositoryException(Strings.GetString("ERR_NoPermissionsStep"));
                }
                ValidateCommand(fireCmd.CommandDefinition, bIsInDispatchMode);
                if ((null != m_mainFrame) && (null != m_checklistCallFunc) && (null != m_RepositoryExecutor))
                {
                    if (m_RepositoryExecutor.ClientNeedsParent)
                    {
                        throw new GCRepositoryException(Strings.GetString("ERR_AlreadyRunningCommand"));
                    }
                }
            }
        }
        public void ValidateCommand(string strCommandTag, bool bIsInDispatchMode)
        {
            IGCCommandDefinition iGCCommand = m_iGCCommands.FindByCommandTag(strCommandTag);

            ValidateCommand(iGCCommand, bIsInDispatchMode);
        }
        public void ValidateCommand(IGCCommandDefinition iGCCommand, bool bIsInDispatchMode)
        {
            if (null == iGCCommand)
            {
                throw new GCRepositoryException(Strings.GetString("ERR_UnknownCommandDefinition"));
            }
            if ((null != m_creds) && (false == m_creds.Validate(iGCCommand.UserOrGroupNames)))
            {
                throw new GCRepositoryException(Strings.GetString("ERR_NoPermissionsCommand"));
            }
            string strEXEPath, strFullMessage;

            if (null != m_ClientExecutor)
            {
                if (iGCCommand.ComponentDefinition.CommandType == GCCommandType.GCCT_SILENT)
                {
                    strEXEPath = m_ClientExecutor.DetermineFullEXEPath(iGCCommand.ComponentDefinition.CommandToExecute);

                    if (false == System.IO.File.Exists(strEXEPath))
                    {
                        strFullMessage = Strings.GetString("ERR_CannotFindEXE") + Environment.NewLine + Environment.NewLine + "'" + strEXEPath + "'";
                        throw new GCRepositoryException(strFullMessage);
                    }
                }
            }
            if (null != m_LicenseBroker)
            {
                string strMessage = "";

                if (false == bIsInDispatchMode)
                {
                    if (iGCCommand.ComponentDefinition.PerformLicensePreCheck)
                    {
                        if (false == m_LicenseBroker.CheckoutLicense(iGCCommand.ComponentDefinition.ComponentID, out strMessage))
                        {
                            throw new GCRepositoryException(strMessage);
                        }
                    }
                }
            }
        }
        public void ChangeStatus(GCChecklistStatus gcNewStatus, string strNote, string strSystemMessage)
        {
#if !STANDARD_DISPATCH
            GCEntityLockAction actionToPerform = GCEntityLockAction.nothing;
            ChangeStatus(gcNewStatus, strNote, strSystemMessage, false, out actionToPerform, 1, new string[0], GCDefinitions.GCNoDateTime, false, 0);
#endif
        }
        public void ChangeStatus(GCChecklistStatus gcNewStatus, string strNote, string strSystemMessage, int nOneOfManyCount)
        {
#if !STANDARD_DISPATCH
            GCEntityLockAction actionToPerform = GCEntityLockAction.nothing;
            ChangeStatus(gcNewStatus, strNote, strSystemMessage, false, out actionToPerform, nOneOfManyCount, new string[0], GCDefinitions.GCNoDateTime, false, 0);
#endif
        }
        public bool PromptForStatus(GCChecklistStatus gcStatus)
        {
#if !STANDARD_DISPATCH
            switch (gcStatus)
            {
                case GCChecklistStatus.GCCL_EXCEPTION:
                    return true;
                case GCChecklistStatus.GCCL_COMPLETE:
                    return m_stepActions.COMPLETE.PromptForStatusNotes;
                case GCChecklistStatus.GCCL_IN_PROGRESS:
                    {
                        if (null == m_stepActions.INPROGRESS.FireCommand.CommandDefinition)
                        {
                            return m_stepActions.INPROGRESS.PromptForStatusNotes;
                        }
                        break;
                    }
                case GCChecklistStatus.GCCL_NOT_STARTED:
                    return m_stepActions.NOTSTARTED.PromptForStatusNotes;
                case GCChecklistStatus.GCCL_SUSPENDED:
                    return m_stepActions.SUSPENDED.PromptForStatusNotes;
                default:
                    break;
            }
#endif
            return false;
        }

        #region Private
        private void Reevaluate()
        {
            m_bCanSetToInProgress = !m_bPerformFullChecks;
            m_bCanSetToNotStarted = !m_bPerformFullChecks;
            m_bCanSetToSuspended = !m_bPerformFullChecks;
            m_bCanSetToComplete = !m_bPerformFullChecks;
            m_bCanSetToException = !m_bPerformFullChecks;
            m_bStepModifiable = !m_bPerformFullChecks;
            m_bRequiresUndo = !m_bPerformFullChecks;
            m_bCanSetToInProgressDistribute = !m_bPerformFullChecks && m_bFloatingServer;
            m_bCanSetToInProgressMulti = !m_bPerformFullChecks;
            m_bCanSetToNotStartedMulti = !m_bPerformFullChecks;
            m_bCanSetToSuspendedMulti = !m_bPerformFullChecks;
            m_bCanSetToCompleteMulti = !m_bPerformFullChecks;
            m_bCanSetToExceptionMulti = !m_bPerformFullChecks;
            m_bStepModifiableMulti = !m_bPerformFullChecks;

            if ((null != m_iGCList) && (null != m_iGCStep))
            {
                if (m_bPerformFullChecks)
                {
                    
                    if (false == m_bInteractive || (m_bInteractive && m_bUserModifiable))
                    {
                        if (GCChecklistStatus.GCCL_NOT_STARTED == m_stepStatus)
                        {
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.INPROGRESS.Interactive))
                            {
                                m_bCanSetToInProgress = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.COMPLETE.Interactive))
                            {
                                m_bCanSetToComplete = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.SUSPENDED.Interactive))
                            {
                                m_bCanSetToSuspended = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.EXCEPTION.Interactive))
                            {
                                m_bCanSetToException = true;
                            }
                        }
                        if (GCChecklistStatus.GCCL_IN_PROGRESS == m_stepStatus)
                        {
                            if (m_stepActions.INPROGRESS.Undo)
                            {
                                if (false == m_bInteractive || (m_bInteractive && m_stepActions.NOTSTARTED.Interactive))
                                {
                                    m_bCanSetToNotStarted = true;
                                }
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.COMPLETE.Interactive))
                            {
                                m_bCanSetToComplete = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.SUSPENDED.Interactive))
                            {
                                m_bCanSetToSuspended = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.EXCEPTION.Interactive))
                            {
                                m_bCanSetToException = true;
                            }
                        }
                        if (GCChecklistStatus.GCCL_SUSPENDED == m_stepStatus)
                        {
                            if (m_stepActions.SUSPENDED.Undo)
                            {
                                if (false == m_bInteractive || (m_bInteractive && m_stepActions.NOTSTARTED.Interactive))
                                {
                                    m_bCanSetToNotStarted = true;
                                }
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.INPROGRESS.Interactive))
                            {
                                m_bCanSetToInProgress = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.COMPLETE.Interactive))
                            {
                                m_bCanSetToComplete = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.EXCEPTION.Interactive))
                            {
                                m_bCanSetToException = true;
                            }
                        }
                        if (GCChecklistStatus.GCCL_PENDING == m_stepStatus)
                        {
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.NOTSTARTED.Interactive))
                            {
                                m_bCanSetToNotStarted = true;
                            }

                            if (false == m_bInteractive)
                            {
                                m_bCanSetToSuspended = true;
                            }
                            if (false == m_bInteractive)
                            {
                                m_bCanSetToInProgress = true;
                            }
                            if (false == m_bInteractive)
                            {
                                m_bCanSetToComplete = true;
                            }
                            if (false == m_bInteractive)
                            {
                                m_bCanSetToException = true;
                            }
                        }
                        if (GCChecklistStatus.GCCL_COMPLETE == m_stepStatus)
                        {
                            if (m_stepActions.COMPLETE.Undo)
                            {
                                if (false == m_bInteractive || (m_bInteractive && m_stepActions.NOTSTARTED.Interactive))
                                {
                                    m_bCanSetToNotStarted = true;
                                }
                                if (false == m_bInteractive || (m_bInteractive && m_stepActions.INPROGRESS.Interactive))
                                {
                                    m_bCanSetToInProgress = true;
                                }
                                if (false == m_bInteractive || (m_bInteractive && m_stepActions.SUSPENDED.Interactive))
                                {
                                    m_bCanSetToSuspended = true;
                                }
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.EXCEPTION.Interactive))
                            {
                                m_bCanSetToException = true;
                            }
                        }
                        if (GCChecklistStatus.GCCL_EXCEPTION == m_stepStatus)
                        {
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.NOTSTARTED.Interactive))
                            {
                                m_bCanSetToNotStarted = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.INPROGRESS.Interactive))
                            {
                                m_bCanSetToInProgress = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.COMPLETE.Interactive))
                            {
                                m_bCanSetToComplete = true;
                            }
                            if (false == m_bInteractive || (m_bInteractive && m_stepActions.SUSPENDED.Interactive))
                            {
                                m_bCanSetToSuspended = true;
                            }
                        }
                        if (m_bCanSetToComplete || m_bCanSetToException || m_bCanSetToInProgress || m_bCanSetToNotStarted || m_bCanSetToSuspended)
                        {
                            bool bRequiresUndo = false;

                            if ((0 == m_nStepNumber) || StepIsProximityWritable(out bRequiresUndo))
                            {
                                m_bStepModifiable = true;
                                m_bRequiresUndo = bRequiresUndo;
                            }
                            else
                            {
                                m_bCanSetToInProgress = false;
                                m_bCanSetToNotStarted = false;
                                m_bCanSetToSuspended = false;
                                m_bCanSetToComplete = false;
                                m_bCanSetToException = false;
                            }
                            m_bCanSetToInProgressDistribute = (m_bCanSetToInProgress) && m_stepActions.INPROGRESS.FireCommand.CommandDefinition != null && m_stepActions.INPROGRESS.FireCommand.CommandDefinition.SupportsDispatch && m_bFloatingServer && m_stepActions.INPROGRESS.FireCommand.EnableDispatch;
                            m_bCanSetToInProgressMulti = m_bCanSetToInProgress;
                            m_bCanSetToNotStartedMulti = m_bCanSetToNotStarted;
                            m_bCanSetToSuspendedMulti = m_bCanSetToSuspended;
                            m_bCanSetToCompleteMulti = m_bCanSetToComplete;
                            m_bCanSetToExceptionMulti = m_bCanSetToException;
                            m_bStepModifiableMulti = m_bStepModifiable;
                            if (m_bStepModifiableMulti)
                            {
                                if ((m_bCanSetToInProgressMulti) && (null != m_stepActions.INPROGRESS.FireCommand.CommandDefinition))
                                {
                                    m_bCanSetToInProgressMulti = m_stepActions.INPROGRESS.FireCommand.CommandDefinition.SupportsMultipleEntities;
                                }
                                if ((m_bCanSetToInProgressDistribute) && (null != m_stepActions.INPROGRESS.FireCommand.CommandDefinition))
                                {
                                    m_bCanSetToInProgressDistribute = m_stepActions.INPROGRESS.FireCommand.CommandDefinition.SupportsDispatch && m_bFloatingServer;
                                }
                                if ((m_bCanSetToSuspendedMulti) && (null != m_stepActions.SUSPENDED.FireCommand.CommandDefinition))
                                {
                                    m_bCanSetToSuspendedMulti = m_stepActions.SUSPENDED.FireCommand.CommandDefinition.SupportsMultipleEntities;
                                }
                                if ((m_bCanSetToCompleteMulti) && (null != m_stepActions.COMPLETE.FireCommand.CommandDefinition))
                                {
                                    m_bCanSetToCompleteMulti = m_stepActions.COMPLETE.FireCommand.CommandDefinition.SupportsMultipleEntities;
                                }
                                if ((m_bCanSetToExceptionMulti) && (null != m_stepActions.EXCEPTION.FireCommand.CommandDefinition))
                                {
                                    m_bCanSetToExceptionMulti = m_stepActions.EXCEPTION.FireCommand.CommandDefinition.SupportsMultipleEntities;
                                }
                            }
                        }
                    }
                }
            }
        }
        private bool StepRequiresUndoFromCurrentStatus(IGCChecklistStep iGCStep)
        {
            if (null != iGCStep)
            {
                switch (iGCStep.Status)
                {
                    case GCChecklistStatus.GCCL_NOT_STARTED:
                        return false;
                    case GCChecklistStatus.GCCL_EXCEPTION:
                        return false;
                }
                return true;
            }
            return false;
        }
        private bool StepIsUndoableFromCurrentStatus(IGCChecklistStep iGCStep)
        {
            if (null != iGCStep)
            {
                ChecklistActions stepActions = iGCStep.Actions as ChecklistActions;

                switch (iGCStep.Status)
                {
                    case GCChecklistStatus.GCCL_IN_PROGRESS:
                        if (stepActions.INPROGRESS.Undo)
                        {
                            return true;
                        }
                        break;
                    case GCChecklistStatus.GCCL_SUSPENDED:
                        if (stepActions.SUSPENDED.Undo)
                        {
                            return true;
                        }
                        break;
                    case GCChecklistStatus.GCCL_COMPLETE:
                        if (stepActions.COMPLETE.Undo)
                        {
                            return true;
                        }
                        break;
                    case GCChecklistStatus.GCCL_PENDING: // if pending, we can go either way
                        return true;
                }
            }
            return false;
        }
        private bool StepIsProximityWritable(out bool bRequiresUndo)
        {
            bRequiresUndo = false;
            if (false == m_bPerformFullChecks)
            {
                return true;
            }
            if (m_UserOrGroupNames.Length > 0 && !m_creds.Validate(m_UserOrGroupNames))
            {
                return false;
            }
            if (m_stepStatus == GCChecklistStatus.GCCL_IN_PROGRESS ||
                m_stepStatus == GCChecklistStatus.GCCL_SUSPENDED ||
                m_stepStatus == GCChecklistStatus.GCCL_EXCEPTION)
            {
                return true;
            }

            int nLastCompletedStepNumber, nFirstUncompletedStepNumber;

            // find the range
            m_iGCList.GetLastCompletedFirstUncompletedStepNumbers(out nLastCompletedStepNumber, out nFirstUncompletedStepNumber);

            if (m_stepStatus == GCChecklistStatus.GCCL_COMPLETE ||
               (m_stepStatus == GCChecklistStatus.GCCL_NOT_STARTED && m_bOptional))
            {
                bool bStepCanBeSetToCompleteOrNotStarted = true;
                bool bStepNeedsToBeRolledBack = false;
                bool bFoundMe = false;

                foreach (IGCChecklistStep gcStep in m_iGCList.Steps)
                {
                    if (!bFoundMe)
                    {
                        if (m_iGCStep == gcStep)
                        {
                            bFoundMe = true; // rolling back to satisfy the condition for steps prior to you
                            continue;
                        }
                        if (gcStep.StepNumber > 0 && gcStep.Status != GCChecklistStatus.GCCL_COMPLETE && gcStep.Optional == false)
                        {
                            return false;
                        }
                        continue;
                    }
                    if (StepRequiresUndoFromCurrentStatus(gcStep))
                    {
                        bStepNeedsToBeRolledBack = true;
                        if (false == StepIsUndoableFromCurrentStatus(gcStep))
                        {
                            bStepCanBeSetToCompleteOrNotStarted = false;
                            break;
                        }
                    }
                }
                bRequiresUndo = bStepNeedsToBeRolledBack;
                return bStepCanBeSetToCompleteOrNotStarted;
            }
            else
            {
                if (m_nStepNumber == nFirstUncompletedStepNumber)
                {
                    return true;
                }

                bool bOptionalAndInerrableByConstruction = false;

                if (-1 != nLastCompletedStepNumber)
                {
                    bool bFoundLastCompleted = false;

                    foreach (IGCChecklistStep gcStep in m_iGCList.Steps)
                    {
                        if (!bFoundLastCompleted)
                        {
                            if (gcStep.StepNumber == nLastCompletedStepNumber)
                            {
                                bFoundLastCompleted = true;
                            }
                        }
                        else
                        {
                            if (gcStep == m_iGCStep)
                            {
                                break; // our completed steps are before us
                            }
                            if (gcStep.Status == GCChecklistStatus.GCCL_NOT_STARTED && gcStep.Optional)
                            {
                                bOptionalAndInerrableByConstruction = true;
                            }
                            else
                            {
                                bOptionalAndInerrableByConstruction = false;
                                break;  // steps not completed before us
                            }
                        }
                    }
                }
                else
                {
                    bool bFoundOne = false;

                    foreach (IGCChecklistStep gcStep in m_iGCList.Steps)
                    {
                        if (!bFoundOne && gcStep.StepNumber > 0)
                        {
                            if (gcStep == m_iGCStep)
                            {
                                break;
                            }
                            bFoundOne = true;
                        }
                        if (bFoundOne)
                        {
                            if (gcStep == m_iGCStep)
                            {
                                break; // our completed steps are before us
                            }
                            if (gcStep.Status == GCChecklistStatus.GCCL_NOT_STARTED && gcStep.Optional)
                            {
                                bOptionalAndInerrableByConstruction = true;
                            }
                            else
                            {
                                bOptionalAndInerrableByConstruction = false;
                                break;  // steps not completed before us
                            }
                        }
                    }
                }
                return bOptionalAndInerrableByConstruction;
            }
        } // StepIsProximityWritable 
        #endregion
        private int m_nSessionID;
        private IGCCredentials m_creds;
        private IGCChecklist m_iGCList;
        private IGCChecklistStep m_iGCStep;
        private int m_nPreviousChecklistStepDefinitionID;
        private int m_nChecklistStepDefinitionID;
        private string[] m_UserOrGroupNames;
        private bool m_bOptional;
        private bool m_bUserModifiable;
        private GCChecklistStatus m_stepStatus;
        private int m_nStepNumber;
        private int m_nStepIndex;
        private ChecklistActions m_stepActions;
        private IGCQueue m_iGCInputQueue;
        private bool m_bMultiProcess;
        private bool m_bInteractive;
        private bool m_bStepModifiable;
        private bool m_bRequiresUndo;
        // we may or may not be to change status on a certain item
        private bool m_bCanSetToInProgress;
        private bool m_bCanSetToNotStarted;
        private bool m_bCanSetToSuspended;
        private bool m_bCanSetToComplete;
        private bool m_bCanSetToException;
        // now we know if we can aggregate multiple items to any status.  for good measure keep track of Status mods as well
        private bool m_bStepModifiableMulti;
        private bool m_bCanSetToInProgressMulti;
        private bool m_bCanSetToInProgressDistribute;
        private bool m_bCanSetToNotStartedMulti;
        private bool m_bCanSetToSuspendedMulti;
        private bool m_bCanSetToCompleteMulti;
        private bool m_bCanSetToExceptionMulti;
        private bool m_bFloatingServer;

        // control stuff
        private Object m_mainFrame;
        private WaitCallback m_checklistCallFunc;
        private IGCUtility m_iGCUtility;
        private IGCExecutor m_RepositoryExecutor;
        private Shared.GCClientExecutor m_ClientExecutor;
        private GCClientLicenseBroker m_LicenseBroker;
        private IGCCommandDefinitionsCollection m_iGCCommands;

        public delegate int ChecklistChangerUnlockDelegate(int nLayerID, int nEntityID);
    }

}
