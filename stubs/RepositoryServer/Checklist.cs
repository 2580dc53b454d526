// Repository server stand-in (stubs/RepositoryServer): IGCChecklist, the checklist of an entity in an environment class.
using System;
using System.Xml;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The steps of a checklist definition with this entity's status of each.
	/// </summary>
	public class Checklist : ServerObject, IGCChecklist
	{
		private int m_nID;
		private Entity m_entity;
		private string m_strName;
		private ChecklistStepsCollection m_steps = new ChecklistStepsCollection();

		/// <summary>
		/// A checklist made from a definition; the entity's data (eEntity, may be null) gives the status of some steps.
		/// </summary>
		public Checklist(int nID, Entity entity, XmlElement eDefinition, XmlElement eEntity)
		{
			m_nID = nID;
			m_entity = entity;
			m_strName = RepositoryData.Text(eDefinition, "Key", "");
			foreach (XmlElement eStep in eDefinition.SelectNodes("Step"))
			{
				XmlElement eStatus = (eEntity == null) ? null : (XmlElement)eEntity.SelectSingleNode("Step[@Key='" + RepositoryData.Text(eStep, "Key", "") + "']");
				GCChecklistStatus status = (eStatus == null) ? GCChecklistStatus.NOT_STARTED :
					(GCChecklistStatus)RepositoryData.Enum(eStatus, "Status", typeof(GCChecklistStatus), GCChecklistStatus.NOT_STARTED);
				m_steps.m_items.Add(new ChecklistStep(entity, eStep, m_steps.m_items.Count, status));
			}
		}

		public int ID
		{
			get { return m_nID; }
		}

		public string Name
		{
			get { return m_strName; }
		}

		public int EntityID
		{
			get { return m_entity.ID; }
		}

		public IGCChecklistStepsCollection Steps
		{
			get { return m_steps; }
		}

		public IGCChecklistStep FindByKey(string strKey)
		{
			return m_steps.FindByKey(strKey);
		}

		public IGCChecklistStep FindByID(int nChecklistStepID)
		{
			return m_steps.FindByID(nChecklistStepID);
		}

		/// <summary>
		/// Sets the started steps of the sequence after nIndex (not NOT_STARTED, not EXCEPTION) back to gcDummyStatus.
		/// </summary>
		public void PrivateStatusRollback(int nIndex, string strNote, string strSystemMessage, GCChecklistStatus gcDummyStatus, int nOneOfManyCount, IGCCredentials iGCCreds)
		{
			foreach (ChecklistStep step in m_steps.m_items)
			{
				if (step.Index > nIndex && step.StepNumber > 0 && step.Status != GCChecklistStatus.NOT_STARTED && step.Status != GCChecklistStatus.EXCEPTION)
				{
					step.SetStatus(gcDummyStatus, strNote, strSystemMessage, iGCCreds);
				}
			}
		}

		/// <summary>
		/// Step numbers (in step order, numbered steps only) of the last COMPLETE step and of the first step not COMPLETE after it;
		/// -1 for none.
		/// </summary>
		public void GetLastCompletedFirstUncompletedStepNumbers(out int nLastCompletedStepNumber, out int nFirstUncompletedStepNumber)
		{
			nLastCompletedStepNumber = -1;
			nFirstUncompletedStepNumber = -1;
			foreach (ChecklistStep step in m_steps.m_items)
			{
				if (step.StepNumber <= 0)
				{
					continue;
				}
				if (step.Status == GCChecklistStatus.COMPLETE)
				{
					nLastCompletedStepNumber = step.StepNumber;
					nFirstUncompletedStepNumber = -1;
				}
				else if (nFirstUncompletedStepNumber == -1)
				{
					nFirstUncompletedStepNumber = step.StepNumber;
				}
			}
		}

		/// <summary>
		/// No client registers for events with the stand-in, so there is nobody to notify.
		/// </summary>
		public void FireChangeNotification(int nSessionID, int nSessionIDToExclude)
		{
		}

		public IGCChecklistStep GetFirstUncompletedStep() { throw new NotImplementedException(); }
		public IGCChecklistStep GetLastStartedStep() { throw new NotImplementedException(); }
		public int ChecklistDefinitionID { get { throw new NotImplementedException(); } }
		public string[] UserOrGroupNames { get { throw new NotImplementedException(); } }
		public void Write() { throw new NotImplementedException(); }
	}
}
