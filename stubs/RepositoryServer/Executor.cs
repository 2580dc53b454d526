// Repository server stand-in (stubs/RepositoryServer): IGCExecutor, the link of an external command to the session that launched it.
using System;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Tells whether the launched client still holds its parent session.
	/// </summary>
	public class Executor : ServerObject, IGCExecutor
	{
		private bool m_bClientNeedsParent;

		public Executor(bool bClientNeedsParent)
		{
			m_bClientNeedsParent = bClientNeedsParent;
		}

		public bool ClientNeedsParent
		{
			get { return m_bClientNeedsParent; }
		}
	}
}
