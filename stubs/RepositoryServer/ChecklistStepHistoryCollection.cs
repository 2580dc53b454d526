// Repository server stand-in (stubs/RepositoryServer): IGCChecklistStepHistoryCollection.
using System;
using System.Collections;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// The status changes of a step, oldest first.
	/// </summary>
	public class ChecklistStepHistoryCollection : ServerObject, IGCChecklistStepHistoryCollection
	{
		public ArrayList m_items = new ArrayList();

		public int Count
		{
			get { return m_items.Count; }
		}

		public IGCChecklistStepHistory this[int index]
		{
			get { return (IGCChecklistStepHistory)m_items[index]; }
			set { throw new NotImplementedException(); }
		}

		public IEnumerator GetEnumerator()
		{
			return new ArrayList(m_items).GetEnumerator();
		}
	}
}
