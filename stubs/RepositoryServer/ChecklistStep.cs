// Repository server stand-in (stubs/RepositoryServer): IGCChecklistStep, a step of an entity's checklist.
using System;
using System.Xml;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Actions;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A step: its definition (key, number, optional, who may change it, actions per status, handed out by value) and its status
	/// with the history of changes; a status change may take or release a lock on the entity.
	/// </summary>
	public class ChecklistStep : ServerObject, IGCChecklistStep
	{
		private Entity m_entity;
		private XmlElement m_xml;
		private int m_nIndex;
		private GCChecklistStatus m_status;
		private ChecklistActions m_actions = new ChecklistActions();
		private ChecklistStepHistoryCollection m_history = new ChecklistStepHistoryCollection();

		public ChecklistStep(Entity entity, XmlElement e, int nIndex, GCChecklistStatus status)
		{
			m_entity = entity;
			m_xml = e;
			m_nIndex = nIndex;
			m_status = status;
			SetActions(m_actions.NOTSTARTED, "NOT_STARTED");
			SetActions(m_actions.INPROGRESS, "IN_PROGRESS");
			SetActions(m_actions.COMPLETE, "COMPLETE");
			SetActions(m_actions.SUSPENDED, "SUSPENDED");
			SetActions(m_actions.EXCEPTION, "EXCEPTION");
		}

		/// <summary>
		/// Actions of a status from the step's On element (interactive unless it says otherwise).
		/// </summary>
		private void SetActions(ChecklistStatusActions actions, string strStatus)
		{
			XmlElement eOn = (XmlElement)m_xml.SelectSingleNode("On[@Status='" + strStatus + "']");
			actions.Interactive = (eOn == null) || RepositoryData.Bool(eOn, "Interactive", true);
			if (eOn != null)
			{
				CommandDefinitionsCollection commands = RepositoryData.Current.m_commands;
				actions.Undo = RepositoryData.Bool(eOn, "Undo", false);
				actions.PromptForStatusNotes = RepositoryData.Bool(eOn, "Prompt", false);
				actions.FireCommand.CommandDefinition = commands.FindByCommandTag(RepositoryData.Text(eOn, "Fire", ""));
				actions.FireCommand.AdditionalParameters = RepositoryData.Text(eOn, "Parameters", "");
				actions.UndoCommand.CommandDefinition = commands.FindByCommandTag(RepositoryData.Text(eOn, "UndoCommand", ""));
			}
		}

		public int ID
		{
			get { return RepositoryData.Int(m_xml, "ID", 0); }
		}

		public int Index
		{
			get { return m_nIndex; }
		}

		public string Key
		{
			get { return RepositoryData.Text(m_xml, "Key", ""); }
		}

		public string Name
		{
			get { return RepositoryData.Text(m_xml, "Name", Key); }
		}

		public int StepNumber
		{
			get { return RepositoryData.Int(m_xml, "Number", 0); }
		}

		public bool Optional
		{
			get { return RepositoryData.Bool(m_xml, "Optional", false); }
		}

		public bool UserModifiable
		{
			get { return RepositoryData.Bool(m_xml, "UserModifiable", true); }
		}

		public string[] UserOrGroupNames
		{
			get { return RepositoryData.Names(m_xml, "Groups"); }
		}

		/// <summary>
		/// The ID of the step's colour in the colour scheme (0: none).
		/// </summary>
		public int ColorID
		{
			get { return RepositoryData.Int(m_xml, "Color", 0); }
		}

		public int ChecklistStepDefinitionID
		{
			get { return ID; }
		}

		public GCChecklistStatus Status
		{
			get { return m_status; }
		}

		public object Actions
		{
			get { return m_actions; }
		}

		public IGCChecklistStepHistoryCollection History
		{
			get { return m_history; }
		}

		public void PrivateGetInfo(out GCChecklistStatus gcStatus, out int nStepNumber, out int nIndex, out int nChecklistStepDefinitionID,
			out string[] strUserOrGroupNames, out bool bOptional, out bool bUserModifiable)
		{
			gcStatus = m_status;
			nStepNumber = StepNumber;
			nIndex = m_nIndex;
			nChecklistStepDefinitionID = ID;
			strUserOrGroupNames = UserOrGroupNames;
			bOptional = Optional;
			bUserModifiable = UserModifiable;
		}

		/// <summary>
		/// Changes the status, first taking or releasing the lock of lockAction (a GCEntityLockAction). When another user holds
		/// the lock, returns -1 without change if a timeout is given, else changes the status without the lock.
		/// </summary>
		public int PrivateStatus(GCChecklistStatus status, string strNote, string strSystemMessage, IGCChecklist iParentChecklist, int nOneOfManyCount, int lockAction,
			int nLockTimeout, IGCCredentials iGCCreds, int nSessionID)
		{
			GCEntityLockAction action = (GCEntityLockAction)lockAction;
			if (action != GCEntityLockAction.NONE)
			{
				GCStatusValues flag = (action == GCEntityLockAction.WRITE_LOCK || action == GCEntityLockAction.WRITE_UNLOCK) ? GCStatusValues.WRITE_LOCK : GCStatusValues.READ_LOCK;
				try
				{
					m_entity.SetStatusValue(flag, action == GCEntityLockAction.WRITE_LOCK || action == GCEntityLockAction.READ_LOCK, 0, iGCCreds);
				}
				catch (GCRepositoryException)
				{
					if (nLockTimeout != 0)
					{
						return -1;
					}
				}
			}
			SetStatus(status, strNote, strSystemMessage, iGCCreds);
			return 0;
		}

		public void SetStatus(GCChecklistStatus status, string strNote, string strSystemMessage, IGCCredentials iGCCreds)
		{
			m_status = status;
			lock (m_history.m_items.SyncRoot)
			{
				m_history.m_items.Add(new ChecklistStepHistory(iGCCreds.UserName, iGCCreds.MachineName, status, strNote, strSystemMessage));
			}
		}

		public string Description { get { throw new NotImplementedException(); } }
		public bool SubItem { get { throw new NotImplementedException(); } }
		public GCChecklistStepType Type { get { throw new NotImplementedException(); } }
		public string PlannedUser { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Priority { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime PlannedStart { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public double PlannedDuration { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime PlannedEnd { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ActualUser { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime ActualStart { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public double AccumulatedProcessTime { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public double PercentComplete { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DateTime ActualEnd { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public double ActualDuration { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Notes { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ExceptionNote { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int Color { get { throw new NotImplementedException(); } }
	}
}
