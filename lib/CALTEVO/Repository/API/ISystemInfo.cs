/*
 * Declares system-wide settings and two admin operations, a password change and a disposal-info
 * dump to a file.
 */
using System;

namespace CALTEVO.Repository.API
{
    public interface IGCSystemInfo
    {
        // Data Members
        IGCRepositoryDataPathsCollection RepositoryDataPaths { get; }
        string CommonFilesPath { get; set; }
        DateTime InstallationDate { get; }

        //methods
        bool ChangeAdminPassword(IGCCredentials iGCCreds, string strNewPassword, string strNewPasswordValidation);
        void DumpDisposalInfo(string strFile);
    }

}
