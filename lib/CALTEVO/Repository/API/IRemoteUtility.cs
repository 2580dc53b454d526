/*
 * Declares a remote entry point that hands out the repository's service objects: a utility object,
 * system info, database access and each definition or catalog collection. Only GetIGCUtility takes
 * no credentials. The IGCUtility it returns declares EstablishCredentials, so a caller can obtain
 * a utility first and then credentials for every other getter here.
 */
namespace CALTEVO.Repository.API
{
    public interface IGCRemoteUtility
    {
        IGCUtility GetIGCUtility();
        /// <summary>
        /// Each getter from here down takes the caller's IGCCredentials, so the objects handed out
        /// are tied to a credentials object rather than being shared anonymously.
        /// </summary>
        IGCSystemInfo GetIGCSystemInfo(IGCCredentials iGCCreds);
        IGCRepositoryDB GetIGCRepositoryDB(IGCCredentials iGCCreds);
        IGCColorScheme GetIGCColorScheme(IGCCredentials iGCCreds);
        IGCEntityTypesCollection GetIGCEntityTypesCollection(IGCCredentials iGCCreds);
        IGCEntityClassesCollection GetIGCEntityClassesCollection(IGCCredentials iGCCreds);
        IGCCommandDefinitionsCollection GetIGCCommandDefinitionsCollection(IGCCredentials iGCCreds);
        IGCLayerTypesCollection GetIGCLayerTypesCollection(IGCCredentials iGCCreds);
        IGCLayerClassesCollection GetIGCLayerClassesCollection(IGCCredentials iGCCreds);
        IGCEnvironmentsCollection GetIGCEnvironmentsCollection(IGCCredentials iGCCreds);
        IGCEnvironmentClassesCollection GetIGCEnvironmentClassesCollection(IGCCredentials iGCCreds);
        IGCChecklistDefinitionsCollection GetIGCChecklistDefinitionsCollection(IGCCredentials iGCCreds);
        IGCChecklistStepDefinitionsCollection GetIGCChecklistStepDefinitionsCollection(IGCCredentials iGCCreds);
        IGCCoordinateSystemsCollection GetIGCCoordinateSystemsCollection(IGCCredentials iGCCreds);
        IGCMenuDefinitionsCollection GetIGCMenuDefinitionsCollection(IGCCredentials iGCCreds);
        IGCExtendedInfoDefinitionsCollection GetIGCExtendedInfoDefinitionsCollection(IGCCredentials iGCCreds);
        IGCLinkDefinitionsCollection GetIGCLinkDefinitionsCollection(IGCCredentials iGCCreds);
        IGCLicenseDefinitionsCollection GetIGCLicenseDefinitionsCollection(IGCCredentials iGCCreds);
        IGCComponentDefinitionsCollection GetIGCComponentDefinitionsCollection(IGCCredentials iGCCreds);
        IGCLicenseInfosCollection GetIGCLicenseInfosCollection(IGCCredentials iGCCreds);
        IGCMachinesCollection GetIGCMachinesCollection(IGCCredentials iGCCreds);
        IGCTasksCollection GetIGCTasksCollection(IGCCredentials iGCCreds);
        /// <summary>
        /// Same four-GCVersion signature as IGCRemoteClientUtility.ValidateClientVersion. It
        /// returns void, so the interface itself carries no result of the check.
        /// </summary>
        void ValidateClientVersion(GCVersion gcMajorVersion, GCVersion gcMinorVersion, GCVersion gcBuildVersion, GCVersion gcFixVersion);
    }
}
