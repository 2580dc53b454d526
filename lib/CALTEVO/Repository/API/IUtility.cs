using System;
using System.Collections;
using System.Diagnostics;

namespace CALTEVO.Repository.API
{
    public interface IGCUtility : IDisposable
    {
        /// <summary>
        /// Returns a collection of all projects registered in the repository
        /// </summary>
        IGCProjectsCollection GetProjectsList();

        /// <summary>
        /// Returns a collection of all projects currently in progress 
        /// </summary>
        IGCProjectsCollection GetOpenProjectsList();

        /// <summary>
        /// Opens an existing project in the repository based on its unique id
        /// </summary>
        IGCProject OpenProject(int nProjectID);

        /// <summary>
        /// Creates a new project in the repository
        /// </summary>
        IGCProject CreateProject();

        /// <summary>
        /// Deletes an existing project along with all it's layers and entities
        /// </summary>
        void DeleteProject(int nProjectID);

        /// <summary>
        /// Copies a project and all it's layers and entities
        /// </summary>
        IGCProject CopyProject(int nSourceProjectID, String strNewName, String strNewDescription);

        /// <summary>
        /// Returns a collection of all users registered in the repository
        /// </summary>
        IGCUsersCollection GetUsersList();

        /// <summary>
        /// Returns a collection of all user groups registered in the repository
        /// </summary>
        IGCUserGroupsCollection GetUserGroupsList();

        /// <summary>
        /// Opens an existing environment in the repository based on its unique id
        /// </summary>
        IGCEnvironment OpenEnvironment(int nEnvID);

        /// <summary>
        /// Returns a unique integer id that can be used for anything
        /// </summary>
        int GetUniqueIDKey();

        /// <summary>
        /// Returns a new instance of an Event Registrar
        /// </summary>
        IGCEventRegistrar CreateEventRegistrar(int nSessionID);

        /// <summary>
        /// Returns a new instance of a Queue depending on the queue type specified
        /// </summary>
        IGCQueue CreateQueue(GCQueueType gcQueueType, int nSessionID, bool bSubscriberModify, bool bOwnerTransfer);

        /// <summary>
        /// Returns an existing queue based on a queue id
        /// </summary>
        IGCQueue GetQueue(int nQueueID);

        /// <summary>
        /// Returns an existing queue based on a session id, queue type and name
        /// </summary>
        IGCQueue GetQueue(int nSessionID, GCQueueType gcQueueType, string strQueueName);

        /// <summary>
        /// Returns a collection of all queues that are registered and of given queue type
        /// </summary>
        IGCQueuesCollection GetAvailableQueuesList(int nSessionID, int nProjectID, GCQueueType gcQueueType);

        /// <summary>
        /// Destroys a given queue
        /// </summary>
        void DeleteQueue(int nQueueID);

        /// <summary>
        /// Destroys a given event registrar
        /// </summary>
        void DeleteEventRegistrar(int nSessionID);

        /// <summary>
        /// Gets an instance of an Executor
        /// </summary>
        IGCExecutor CreateExecutor(int nSessionID);

        /// <summary>
        /// Registers or unregisters an executor
        /// </summary>
        bool Register(int nSessionID, bool bRegister, Process proc, String strMachineName, bool bForceCleanup);

        /// <summary>
        /// creates an executor and releases the executor of a previously executing sub task
        /// </summary>
        IGCExecutor GetExecutor(int nParentSessionID, int nClientSessionID, bool bNeedParent, bool bReleaseParent);

        /// <summary>
        /// creates a credentials object based domain user name
        /// </summary>
        IGCCredentials EstablishCredentials(String strDomainUsername, String strMachineName);

        /// <summary>
        /// creates a credentials object based web user name and password
        /// </summary>
        IGCCredentials EstablishCredentials(String strWebUsername, String strWebPassword, String strMachineName);

        /// <summary>
        /// re-creates a credentials object based on its id
        /// </summary>
        IGCCredentials ReEstablishCredentials(int nID, String strMachineName);

        /// <summary>
        /// Gets the parameter value. If the value is not found then the default value is returned
        /// </summary>
        object GetParameterValue(String strAppName, String strParameterName, object defaultValue);

        /// <summary>
        /// Sets the parameter value. If the value is not found then it is added to the repository
        /// </summary>
        void SetParameterValue(String strAppName, String strParameterName, object parameterValue);

        /// <summary>
        /// Returns a parameters collection for a given app name
        /// </summary>
        IGCParametersCollection GetParametersList(String strAppName);

        /// <summary>
        /// Writes all the parameters in the cache to the repository
        /// </summary>
        void WriteParameters();

        /// <summary>
        /// Fires an event to allow subscribers to load or unload potentially affected entities
        /// </summary>
        void FireEvent(GCEvent gcEvent, int nFlags, int nSessionID, int nSessionIDToExclude, int nLayerID, int nEntityID, int nProjectID, int[] nEntityIDs, int nEnvironmentID, int nEnvironmentClassID, int nQueueID);

        /// <summary>
        /// Creates a hard sym link in the repository
        /// </summary>
        bool CreateRepositoryHardLink(String strLinkName, String strSourceName);


        /// <summary>
        /// Checks-out a license from a given component
        /// </summary>
        bool CheckoutLicense(int nUniqueID, IGCComponentDefinition iGCComponentDefinition, out IGCLicenseDefinition iGCLicenseDef, out string strLockFile, out string strDependentLockFile, out string strError);

        /// <summary>
        /// Checks the evaluation period left on the license
        /// </summary>
        int EvaluationDaysLeft(IGCComponentDefinition iGCComponentDefinition, out IGCLicenseDefinition iGCLicenseDef);

        /// <summary>
        /// Cancels the license checkout thus allowing the license to become available for another request
        /// </summary>
        void CheckinLicense(String strLockFile, String strSecondaryLockFile);

        /// <summary>
        /// Determines if the server component has a valid license
        /// </summary>
        bool ValidateServerLicense();

        /// <summary>
        /// True if the exportal server deals with multiple products
        /// </summary>
        bool FloatingServerLicense { get; }

        /// <summary>
        /// Called when a sub task exits
        /// </summary>
        void SubTaskExited(int nTaskID, int nSubTaskID, int nExitCode);

        /// <summary>
        /// Determines if copying the queued files to particular machine would cause other jobs to be refreshed
        /// </summary>
        bool WouldAnyWarehouseFilesBeRefreshedFromOtherCaches(String strTargetMachine, IGCQueue iGCQueue);

        /// <summary>
        /// Determines if a queue should be created
        /// </summary>
        bool IsQueueNeeded(IGCQueue iGCQueue, bool bMultiMode);

        /// <summary>
        /// Modifies the extended info columns in each watcher queue in the specified multi-queue to take on the values
        /// specified.  The extended info columns should match one for one to each watcher queue on the multi-queue.  Do
        /// this by getting the count of the watcher queues on the multi-queue which should equal the number of column
        /// names and the number of column names
        /// </summary>
        void ModifyMultiExtendedInfo(IGCQueue iGCQueue, String[] strExtInfoColNames,
            object[] objExtInfoValues, bool bWrite);
    }
}
