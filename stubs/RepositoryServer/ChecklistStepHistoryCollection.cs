// Repository server stand-in (stubs/RepositoryServer): IGCChecklistStepHistoryCollection.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The status changes of a step, oldest first.
	/// </summary>
	public class ChecklistStepHistoryCollection : ServerCollection, IGCChecklistStepHistoryCollection
	{
		public IGCChecklistStepHistory this[int index]
		{
			get { return (IGCChecklistStepHistory)m_items[index]; }
			set { throw new NotImplementedException(); }
		}
	}
}
