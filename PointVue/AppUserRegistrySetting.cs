using System;
using Microsoft.Win32;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Per-user settings of an application, kept under HKEY_CURRENT_USER\Software\CALTEVO\&lt;application&gt;.
	/// </summary>
	public class AppUserRegistrySetting
	{
		private const string COMPANY_KEY = @"Software\CALTEVO\";

		private string appKeyName;

		public AppUserRegistrySetting(string appName)
		{
			appKeyName = COMPANY_KEY + appName;
		}

		private object GetValue(string name)
		{
			using (RegistryKey appKey = Registry.CurrentUser.OpenSubKey(appKeyName))
			{
				return (null == appKey) ? null : appKey.GetValue(name);
			}
		}

		public string GetRegistryValue(string name, string defaultValue)
		{
			object value = GetValue(name);
			return (null == value) ? defaultValue : value.ToString();
		}

		public int GetRegistryValue(string name, int defaultValue)
		{
			object value = GetValue(name);
			return (null == value) ? defaultValue : Convert.ToInt32(value);
		}

		public void SetRegistryValue(string name, string value)
		{
			using (RegistryKey appKey = Registry.CurrentUser.CreateSubKey(appKeyName))
			{
				appKey.SetValue(name, value);
			}
		}

		public void SetRegistryValue(string name, int value)
		{
			using (RegistryKey appKey = Registry.CurrentUser.CreateSubKey(appKeyName))
			{
				appKey.SetValue(name, value, RegistryValueKind.DWord);
			}
		}

		public void DeleteRegistryValuesBeginningWith(string prefix)
		{
			using (RegistryKey appKey = Registry.CurrentUser.OpenSubKey(appKeyName, true))
			{
				if (null != appKey)
				{
					foreach (string name in appKey.GetValueNames())
					{
						if (name.StartsWith(prefix))
						{
							appKey.DeleteValue(name);
						}
					}
				}
			}
		}
	}
}
