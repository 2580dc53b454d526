// Repository server stand-in (stubs/RepositoryServer): IGCChecklistStepHistory, one status change of a step (by value).
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Who set which status when, with the user's note and the system's messages.
	/// </summary>
	[Serializable]
	public class ChecklistStepHistory : IGCChecklistStepHistory
	{
		private string m_strUser;
		private string m_strMachine;
		private DateTime m_time = DateTime.Now;
		private GCChecklistStatus m_status;
		private string m_strNotes;
		private string m_strSystemMessages;

		public ChecklistStepHistory(string strUser, string strMachine, GCChecklistStatus status, string strNotes, string strSystemMessages)
		{
			m_strUser = strUser;
			m_strMachine = strMachine;
			m_status = status;
			m_strNotes = strNotes;
			m_strSystemMessages = strSystemMessages;
		}

		public string User
		{
			get { return m_strUser; }
		}

		public string Machine
		{
			get { return m_strMachine; }
		}

		public DateTime Start
		{
			get { return m_time; }
		}

		public DateTime End
		{
			get { return m_time; }
		}

		public double Duration
		{
			get { return 0.0; }
		}

		public GCChecklistStatus Status
		{
			get { return m_status; }
		}

		public string Notes
		{
			get { return m_strNotes; }
			set { m_strNotes = value; }
		}

		public string SystemMessages
		{
			get { return m_strSystemMessages; }
			set { m_strSystemMessages = value; }
		}
	}
}
