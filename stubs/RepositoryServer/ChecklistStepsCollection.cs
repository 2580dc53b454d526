// Repository server stand-in (stubs/RepositoryServer): IGCChecklistStepsCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The steps of a checklist in order (the index is the step's Index).
	/// </summary>
	public class ChecklistStepsCollection : ServerCollection, IGCChecklistStepsCollection
	{
		public IGCChecklistStep this[int index]
		{
			get { return (IGCChecklistStep)m_items[index]; }
		}

		public IGCChecklistStep FindByKey(string strKey)
		{
			foreach (ChecklistStep step in m_items)
			{
				if (step.Key == strKey)
				{
					return step;
				}
			}
			return null;
		}

		public IGCChecklistStep FindByID(int nChecklistStepID)
		{
			foreach (ChecklistStep step in m_items)
			{
				if (step.ID == nChecklistStepID)
				{
					return step;
				}
			}
			return null;
		}

		public IGCChecklistStep FindByKeyAndStatus(string strKey, GCChecklistStatus chkStatus)
		{
			IGCChecklistStep step = FindByKey(strKey);
			return (step != null && step.Status == chkStatus) ? step : null;
		}
	}
}
