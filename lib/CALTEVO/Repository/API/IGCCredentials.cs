/*
 * Declares a disposable user credential carrying user, machine and administrator flags, a check
 * against user or group names, and per-application parameter reads and writes saved by
 * WriteParameters.
 */
using System;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API user credentials
	/// </summary>
	public interface IGCCredentials : IDisposable
	{
		int ID {get;}
		string UserName {get;}
		bool Valid {get;}
		bool IsAdministrator {get;}
		string MachineName {get;}
		bool Validate(string[] strUserOrGroupNames);
		object GetParameterValue(string strAppName, IGCProject iProject, string strParameterName, object defaultValue);
		void SetParameterValue(string strAppName, IGCProject iProject, string strParameterName, object parameterValue);
		IGCParametersCollection GetParametersList(string strAppName, IGCProject iProject);
		void WriteParameters();
	}
}
