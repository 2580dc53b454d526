// Repository server stand-in (stubs/RepositoryServer): the well-known object "CALTEVORepository" the client connects to.
using System;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Server
{
	/// <summary>
	/// Entry point of the repository (IGCRemoteUtility): utilities and the repository-wide collections.
	/// </summary>
	public class RemoteUtility : ServerObject, IGCRemoteUtility
	{
		private RepositoryData m_data = RepositoryData.Current;

		public void ValidateClientVersion(GCVersion gcMajorVersion, GCVersion gcMinorVersion, GCVersion gcBuildVersion, GCVersion gcFixVersion)
		{
			if (gcMajorVersion != GCVersion.CURRENT_MAJOR_VERSION || gcMinorVersion != GCVersion.CURRENT_MINOR_VERSION ||
				gcBuildVersion != GCVersion.CURRENT_BUILD_VERSION || gcFixVersion != GCVersion.CURRENT_FIX_VERSION)
			{
				throw new GCRepositoryException(string.Format("The repository server is version {0}.{1}.{2}.{3}; the client is {4}.{5}.{6}.{7}.",
					(int)GCVersion.CURRENT_MAJOR_VERSION, (int)GCVersion.CURRENT_MINOR_VERSION, (int)GCVersion.CURRENT_BUILD_VERSION,
					(int)GCVersion.CURRENT_FIX_VERSION, (int)gcMajorVersion, (int)gcMinorVersion, (int)gcBuildVersion, (int)gcFixVersion));
			}
		}

		/// <summary>
		/// A new utility for each caller (callers dispose it).
		/// </summary>
		public IGCUtility GetIGCUtility()
		{
			return new Utility();
		}

		public IGCComponentDefinitionsCollection GetIGCComponentDefinitionsCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_components;
		}

		public IGCCommandDefinitionsCollection GetIGCCommandDefinitionsCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_commands;
		}

		public IGCEntityTypesCollection GetIGCEntityTypesCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_entityTypes;
		}

		public IGCLayerTypesCollection GetIGCLayerTypesCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_layerTypes;
		}

		public IGCCoordinateSystemsCollection GetIGCCoordinateSystemsCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_coordinateSystems;
		}

		public IGCMenuDefinitionsCollection GetIGCMenuDefinitionsCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_menus;
		}

		public IGCMachinesCollection GetIGCMachinesCollection(IGCCredentials iGCCreds)
		{
			return m_data.m_machines;
		}

		public IGCColorScheme GetIGCColorScheme(IGCCredentials iGCCreds)
		{
			return m_data.m_colorScheme;
		}

		public IGCSystemInfo GetIGCSystemInfo(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCRepositoryDB GetIGCRepositoryDB(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCEntityClassesCollection GetIGCEntityClassesCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCLayerClassesCollection GetIGCLayerClassesCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCEnvironmentsCollection GetIGCEnvironmentsCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCEnvironmentClassesCollection GetIGCEnvironmentClassesCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCChecklistDefinitionsCollection GetIGCChecklistDefinitionsCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCChecklistStepDefinitionsCollection GetIGCChecklistStepDefinitionsCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCExtendedInfoDefinitionsCollection GetIGCExtendedInfoDefinitionsCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCLinkDefinitionsCollection GetIGCLinkDefinitionsCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCLicenseDefinitionsCollection GetIGCLicenseDefinitionsCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCLicenseInfosCollection GetIGCLicenseInfosCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
		public IGCTasksCollection GetIGCTasksCollection(IGCCredentials iGCCreds) { throw new NotImplementedException(); }
	}
}
