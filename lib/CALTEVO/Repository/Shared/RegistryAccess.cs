/*
 * Reads and writes string values under Software\CALTEVO\GarnoNo in the current user's registry
 * hive. Reads fall back to the given default when the key or value is absent. Writes create the
 * company and application keys when they are needed.
 */
using Microsoft.Win32;


namespace CALTEVO.Repository.Shared
{
    public class RegistryAccess2
	{
        private const string SOFTWARE_KEY = "Software";
        private const string COMPANY_NAME = "CALTEVO";
        private const string APPLICATION_NAME = "GarnoNo";

        public static string GetStringRegistryValue(string key, string defaultValue)
        {
            RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(SOFTWARE_KEY, false);
            RegistryKey companyKey = softwareKey.OpenSubKey(COMPANY_NAME, false);
            if (companyKey != null)
            {
                RegistryKey appKey = companyKey.OpenSubKey(APPLICATION_NAME, true);
                if (appKey != null)
                {
                    // Names are matched by exact, case-sensitive comparison, so a name that
                    // differs only in case yields the default.
                    string[] strValues = appKey.GetValueNames();
                    foreach (string strValName in strValues)
                        if (strValName == key)
                            return ((string)appKey.GetValue(strValName));
                }
            }
            return (defaultValue);
        }

        public static void SetStringRegistryValue(string key, string stringValue)
        {
            RegistryKey companyKey;
            RegistryKey appKey;

            RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(SOFTWARE_KEY, true);

            // CreateSubKey opens the key if it already exists, so repeated writes reuse it.
            companyKey = softwareKey.CreateSubKey(COMPANY_NAME);
            if (companyKey != null)
            {
                appKey = companyKey.CreateSubKey(APPLICATION_NAME);
                if (appKey != null)
                    appKey.SetValue(key, stringValue);
            }
         }
    }
}
