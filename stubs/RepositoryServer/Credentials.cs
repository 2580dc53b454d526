// Repository server stand-in (stubs/RepositoryServer): IGCCredentials of a user on a machine.
using System;
using System.Runtime.Remoting;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// A user's session: valid when the user is listed in the data file; permissions by user or group name; per-user parameters.
	/// </summary>
	public class Credentials : ServerObject, IGCCredentials
	{
		private RepositoryData m_data = RepositoryData.Current;
		private int m_nID;
		private string m_strUserName;
		private string m_strMachineName;

		public Credentials(string strUserName, string strMachineName)
		{
			m_nID = m_data.NextID();
			m_strUserName = strUserName;
			m_strMachineName = strMachineName;
		}

		public int ID
		{
			get { return m_nID; }
		}

		public string UserName
		{
			get { return m_strUserName; }
		}

		public string MachineName
		{
			get { return m_strMachineName; }
		}

		public bool Valid
		{
			get { return m_data.m_users.ContainsKey(m_strUserName); }
		}

		/// <summary>
		/// True when no names are given, or the user or one of the user's groups is among them.
		/// </summary>
		public bool Validate(string[] strUserOrGroupNames)
		{
			if (strUserOrGroupNames == null || strUserOrGroupNames.Length == 0)
			{
				return true;
			}
			string[] strGroups = (string[])m_data.m_users[m_strUserName];
			foreach (string strName in strUserOrGroupNames)
			{
				if (string.Compare(strName, m_strUserName, true) == 0 || (strGroups != null && Array.IndexOf(strGroups, strName) >= 0))
				{
					return true;
				}
			}
			return false;
		}

		public object GetParameterValue(string strAppName, IGCProject iProject, string strParameterName, object defaultValue)
		{
			object value = m_data.m_parameters[Key(strAppName, iProject, strParameterName)];
			return (value == null) ? defaultValue : value;
		}

		public void SetParameterValue(string strAppName, IGCProject iProject, string strParameterName, object parameterValue)
		{
			lock (m_data.m_parameters.SyncRoot)
			{
				m_data.m_parameters[Key(strAppName, iProject, strParameterName)] = parameterValue;
			}
		}

		/// <summary>
		/// Parameters are kept in memory as they are set: nothing more to write.
		/// </summary>
		public void WriteParameters()
		{
		}

		public void Dispose()
		{
			RemotingServices.Disconnect(this);
		}

		private string Key(string strAppName, IGCProject iProject, string strParameterName)
		{
			return strAppName + "|" + ((iProject == null) ? 0 : iProject.ID) + "|" + m_strUserName.ToLower() + "|" + strParameterName;
		}

		public bool IsAdministrator { get { throw new NotImplementedException(); } }
		public IGCParametersCollection GetParametersList(string strAppName, IGCProject iProject) { throw new NotImplementedException(); }
	}
}
