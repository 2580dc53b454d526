/*
 * Serializable record of one lock file held for a component: component definition, lock file
 * string, numeric ID, user and machine; GCLicenseUsage keeps these in LockFiles and
 * DependentLockFile.
 */
using System;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Information about a lock file held for a component
	/// </summary>
	[Serializable]
	public class GCLockFileInfo
	{
		public IGCComponentDefinition iGCComponentDefinition;
		public int UniqueID;
		public string strLockFile;
		public string strUserName;
		public string strMachineName;

		public GCLockFileInfo(IGCComponentDefinition iGCCompDef, string strFile, int nUniqueID, string strUser, string strMachine)
		{
			iGCComponentDefinition = iGCCompDef;
			strLockFile = strFile;
			UniqueID = nUniqueID;
			strUserName = strUser;
			strMachineName = strMachine;
		}
	}
}
