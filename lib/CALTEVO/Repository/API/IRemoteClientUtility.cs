/*
 * Declares the contract for a remote client worker. It is handed components, utility and
 * credentials, reports whether it is busy and which subtasks it holds, and runs subtasks, checks
 * out licenses and validates versions.
 */
using System.Xml.Serialization;

namespace CALTEVO.Repository.API
{
	public interface IGCRemoteClientUtility
	{
		// Members
		bool QuickTest();
		/// <summary>
		/// Components, Utility and Credentials have setters only, so nothing in this interface
		/// reads them back.
		/// </summary>
		IGCComponentDefinitionsCollection Components{set;}
		IGCUtility Utility{set;}
		IGCCredentials Credentials{set;}

		bool Executing{get;}
		int[] SubtaskIDs{get;}

		void ExecuteSubTask(string strUsername, GCRemoteSubTask gcRemoteSubTask);
		void CheckoutLicense(IGCComponentDefinition iGCComponent);

		int ConcurrentProcesses{set;}
		void Validate(string strServerName, string strCommomFolder, IGCSystemInfo iGCSysInfo, IGCUtility iGCUtil);
		void ValidateClientVersion(GCVersion gcMajorVersion, GCVersion gcMinorVersion, GCVersion gcBuildVersion, GCVersion gcFixVersion);
		bool Free{get;}
	}
}
