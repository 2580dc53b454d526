using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using CALTEVO.Repository.API;

namespace QuaneRex
{
	/// <summary>
	/// Summary description for NetworkShare.
	/// </summary>
	public class NetworkShare
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct ULARGE_INTEGER
		{
			public int LowPart;
			public int HighPart;
		};

		#region Helper Functions

		//------------------------------- LocalPath -------------------------------
		/// <summary>
		/// Attempts to get the local path for the specified remote path.
		/// </summary>
		/// <param name="lpLocalPath">
		/// The case-insensitive path string that specifies the name of the local device.
		/// </param>
		/// <param name="lpRemotePath">
		/// Pointer to the buffer that receives the connection name.
		/// </param>
		/// <param name="lpBufferSize">
		/// Size of the buffer.
		/// </param>
		[DllImport("mpr.dll", CharSet=CharSet.Auto)]
		private static extern Int32 WNetGetConnection(
			[MarshalAs(UnmanagedType.LPTStr)] String lpLocalPath,
			[MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpRemotePath,
			ref Int32 lpBufferSize
			);

		//------------------------------- CreateHardLink -------------------------------
		/// <summary>
		/// Calls the Win32 CreateHardLink function of kernel32.dll.
		/// </summary>
		/// <param name="strFileName">
		/// String representing the name of the hard link to be created.
		/// </param>
		/// <param name="lpExistingFileName">
		/// String representing name of an existing file for opening.
		/// </param>
		/// <param name="val">
		/// Unsigned integer initializing value.
		/// </param>
		[DllImport("kernel32.dll")]
		private static extern bool CreateHardLink(string strFileName, string lpExistingFileName, uint val);

		//------------------------------- GetDiskFreeSpaceEx -------------------------------
		/// <summary>
		/// Retrieves information about the quantity of free space remaining on a volume.
		/// </summary>
		/// <param name="strRootPathName">
		/// A directory on the volume to check for available free space.
		/// </param> 
		/// <param name="freeSpace">
		/// Amount of free space on the volume, in bytes. This parameter can be NULL.
		/// </param> 
		/// <param name="pDummy1">
		/// Present for compatibility with older operating systems. 
		/// This parameter can be NULL. It is recommended that you pass NULL to avoid failure on a platform that doesnŐt support this parameter.
		/// </param>
		/// <param name="pDummy2">
		/// Present for compatibility with older operating systems. 
		/// This parameter can be NULL. It is recommended that you pass NULL to avoid failure on a platform that doesnŐt support this parameter.
		/// </param>
		/// <returns>
		/// If the function succeeds, the return value is nonzero.
		/// If the function fails, the return value is zero (0).
		/// </returns>
		[DllImport("kernel32", SetLastError=true)]
		public static extern bool GetDiskFreeSpaceEx(string strRootPathName,
			ref ULARGE_INTEGER freeSpace, //amount of free space on the volume.
			ref ULARGE_INTEGER pDummy1,   //as of Win XP, unknown, ignore it.
			ref ULARGE_INTEGER pDummy2);  //as of Win XP, total free space on the volume.

		#endregion

		/// <summary>
		/// Returns the free space on the disk for the specified directory.
		/// </summary>
		/// <param name="strFolder">
		/// String representing the name of the folder to get the free disk space for.
		/// </param>
		/// <returns>
		/// If the function succeeds, the return value is the number of bytes available on the disk.
		/// If the function fails, the return value is -1.
		/// </returns>
		public static long GetFreeDiskSpace(string strFolder) 
		{
			long lFreeSpace = (long)-1; //The number of bytes available on the disk.

			try 
			{
				ULARGE_INTEGER ul_lngFreeSpace	= new ULARGE_INTEGER();
				ULARGE_INTEGER ul_lngDummy		= new ULARGE_INTEGER(); //as of Win XP, unknown, ignore it.
				ULARGE_INTEGER ul_lngUnknown	= new ULARGE_INTEGER();

				if (GetDiskFreeSpaceEx(strFolder, ref ul_lngFreeSpace, ref ul_lngDummy, ref ul_lngUnknown)) 
				{	
					//Attention: SizeOf(Int32)=32bit!
					lFreeSpace = ul_lngUnknown.HighPart * 0x100000000 + (uint)ul_lngUnknown.LowPart;	
				}

			}
			catch 
			{
			}

			return lFreeSpace;
		}

		//------------------------------- CreateHardLink -------------------------------
		/// <summary>
		/// Creates a hard link.
		/// </summary>
		/// <param name="iGCUtil">
		/// Interface to the GeoChoreUtility class.
		/// </param>
		/// <param name="strLinkName">
		/// String representing the name of the link to create.
		/// </param>
		/// <param name="strSourceName">
		/// String representing the name of the link source to create.
		/// </param>
		/// <returns>
		/// <c>true</c> if the hard link is created more successfully.
		/// </returns>
		public static bool CreateHardLink(IGCUtility iGCUtil, string strLinkName, string strSourceName)
		{
			try
			{
				if (System.IO.File.Exists(strLinkName))
				{
					System.IO.File.Delete(strLinkName);
				}
			}
			catch  {  } // Ignore being unable to delete the link if it doesn't exist.

			//-- first attempt to create a hard link via an interface to GeoChoreUtility:
			bool bDidCreateHardLink = false;
			if (iGCUtil != null)
			{
				bDidCreateHardLink = iGCUtil.CreateRepositoryHardLink(strLinkName, strSourceName);
			}

			if (!bDidCreateHardLink)
			{
				bDidCreateHardLink = NetworkShare.CreateHardLink(strLinkName, strSourceName, 0);

				if (!bDidCreateHardLink)
				{
					//Try to get a local path for the network UNC, if any:
					try 
					{
						string strSourceLocalPath = NetworkShare.GetLocalPath(strSourceName);
						string strLinkLocalPath = NetworkShare.GetLocalPath(strLinkName);
						if ((String.Compare(strSourceLocalPath, strSourceName, true) != 0) && (String.Compare(strLinkLocalPath, strLinkName, true) != 0))
						{
							bDidCreateHardLink = NetworkShare.CreateHardLink(strLinkLocalPath, strSourceLocalPath, 0);
						}
					} 
					catch  { } // Attempt to fix the hard link failed!
				}

			}



			return bDidCreateHardLink;
		}
		
		//------------------------------- GetLocalPath -------------------------------
		/// <summary>
		/// Get the local path for the specified remote (UNC) path, if any.
		/// </summary>
		/// <param name="strUNCPath">
		/// A string representing the UNC to get the local path for.
		/// </param>
		/// <returns>
		/// The local path for the network machine.
		/// </returns>
		public static String GetLocalPath(String strUNCPath)
		{
			String strLocalPath = null;
	
			if (strUNCPath == null || strUNCPath.Length < 3)
			{
				// problem
				return strUNCPath;
			} // if
	
			// maybe they passed in c:\file (or /file)
			if (strUNCPath.Substring(1,2) == @":\" || strUNCPath[0] == '/')
			{
				return strUNCPath;
			} // if
	
			// first get the name of the server (\\server)
			int iIndex = strUNCPath.IndexOf(@"\", 3);
			String strServerName = strUNCPath.Substring(2, iIndex - 2);
	
			// next get the root of the share path (\\server\share)
			int iDirSep = strUNCPath.IndexOf(@"\", iIndex + 1);
			if (iDirSep == -1)
			{
				iDirSep = strUNCPath.Length;
			}
			String strShareName = strUNCPath.Substring(iIndex + 1, iDirSep - iIndex - 1);
	
			// finally get the (possible) path under the share (\\server\share\path)
			String strShareSubPath = strUNCPath.Substring(iDirSep).Replace('\\', Path.DirectorySeparatorChar);
							
			// see if it is on our local machine
			string strSubKey = @"SYSTEM\CurrentControlSet\Services\LanmanServer\Shares";
			RegistryKey oReg = Registry.LocalMachine.OpenSubKey(strSubKey);
			if (oReg == null)
			{
				// if no share information is there punt.
				return strUNCPath;
			}

			String[] strGetValueNames = oReg.GetValueNames();
			foreach (String strValueName in strGetValueNames)
			{
				// see if we found correct share name
				if (String.Compare(strValueName, strShareName, true) == 0)
				{
					String[] valueList;
					valueList = (String[])oReg.GetValue(strValueName);
					String localPath = "";
					foreach (String item in valueList)
					{
						if (item.Substring(0, 4).ToLower() == "path")
						{
							localPath = item.Substring(5);	
							localPath = localPath.TrimEnd(new Char[] {'\\'});
							oReg.Close();
							strLocalPath = localPath + strShareSubPath;
							return strLocalPath;
						}
					}
				}
			}
			oReg.Close();
			return strUNCPath;
		}
		
		//------------------------------- GetMachineNameFromUNCPath -------------------------------
		/// <summary>
		/// Gets the machine name from a UNC path.
		/// </summary>
		/// <remarks>
		/// Note that if a the string doesn't represent a in the format \\MachineName\net share path, then an empty string will be returned.
		/// </remarks>
		/// <param name="strPath">
		/// String representing a UNC path.
		/// </param>
		/// <returns>
		/// String representing the machine name.
		/// </returns>
		public static String GetMachineNameFromUNCPath(string strPath)
		{
			String strChild = "";

			String strParent = strPath;
			if (strParent.Length > 2)
			{
				if (strParent.Substring(0,2) == @"\\")
				{
					int iIndex = strParent.IndexOf(@"\", 2);
					if (-1 != iIndex)
					{
						int iLen = iIndex - 2;
						strChild = strParent.Substring(2, iLen).ToLower();
					}
				}
			}

			return strChild;
		}
		
		//------------------------------- GetUNCPath -------------------------------
		/// <summary>
		/// Get a UNC path based on the local path.
		/// </summary>
		/// <param name="strLocalPath">
		/// A string representing the local path to get the UNC equivalent of.
		/// </param>
		/// <returns>
		/// The UNC path.
		/// </returns>
		public static String GetUNCPath(String strLocalPath) 
		{
			if (strLocalPath == null || strLocalPath.Length < 2)
			{
				return "";
			}
			//if a UNC path was the input, return it.
			if (strLocalPath.Substring(0, 2) == @"\\")
			{
				return strLocalPath;
			}
			//now, the trick is: how do we build a UNC path just based on a local path (e.g., "d:\temp")
			//for one thing, there somehow has to be a sharename that references "d:\temp" (e.g., "temp").
			//so, we take the following steps: 1) get current computer name, 2) retrieve list of share names,
			//3) instantiate the commonly-known form (e.g., "\\computer\share") that might be utilized as UNC,
			//and 4) see if that much-anticipated UNC path points to a valid physical folder.

			String strServerName = "";

			int iReturn;
			if (strLocalPath.Length > 1 && ':'==strLocalPath[1])
			{
				//Attempt to use WNetGetConnection if this is a mapped network drive:
				Int32 iBufferLen = 256;  
				StringBuilder strbNetworkPath = new StringBuilder(iBufferLen);
				iReturn = NetworkShare.WNetGetConnection(strLocalPath.Substring(0, 2), strbNetworkPath, ref iBufferLen);  
				if (0==iReturn)
				{
					strServerName = strbNetworkPath.ToString();
					strServerName = strServerName.TrimStart(null);
					strServerName = strServerName.TrimEnd(null);

					int iPartLen = Math.Min(3, strLocalPath.Length);
					string strLocalSubPath = strLocalPath.Substring(iPartLen);
					if (strLocalSubPath.Length > 0)
					{
						strServerName = strServerName + @"\" + strLocalSubPath;
					}
					return strServerName.TrimEnd(new Char[] {'\\'});

				}
			}
			strServerName = Environment.MachineName;
			strServerName = strServerName.TrimStart(null);
			strServerName = strServerName.TrimEnd(null);
			
			RegistryKey oReg = null;
			String strReturnPath = "";
			string strSubKey = @"SYSTEM\CurrentControlSet\Services\LanmanServer\Shares";
			oReg = Registry.LocalMachine.OpenSubKey(strSubKey);
			if (oReg == null)
			{
				return "";
			}

			String[] strShareList = oReg.GetValueNames();

			iReturn = 0;
			foreach (String strShares in strShareList)
			{
				String[] strPathList = (String[])oReg.GetValue(strShares);
				String strSharePath = "";
				foreach (String item in strPathList)
				{
					if (item.Substring(0, 4).ToLower() == "path")
					{
						strSharePath = item.Substring(5);	
						strSharePath = strSharePath.TrimEnd(new Char[] {'\\'});	
						break;
					}
				}
				if ((strLocalPath.Length >= strSharePath.Length)
					&&
					(strSharePath.ToLower() == strLocalPath.Substring(0, strSharePath.Length).ToLower())
					&&
					(strLocalPath.Length == strSharePath.Length || strLocalPath[strSharePath.Length] == '\\'))
				{
					strReturnPath = @"\\" + strServerName + @"\" + strShares;						
					if (Directory.Exists(strReturnPath))
					{
						if (strLocalPath.Length>(strSharePath.Length+1))
						{
							String strParentPath = strLocalPath.Substring(strSharePath.Length);
							strReturnPath += strParentPath;
						}
						break;
					}
				}
			}
			oReg.Close();

			if (strReturnPath!="") 
			{
				if (!(File.Exists(strReturnPath) || Directory.Exists(strReturnPath))) 
				{
					strReturnPath = "";
				}
			}
			return strReturnPath.TrimEnd(new Char[] {'\\'});

		}

		//------------------------------- CreateSubDirectories -------------------------------
		/// <summary>
		/// Creates the sub-directories. 
		/// </summary>
		/// <param name="directoryPath">
		/// The directory path to create the subdirectories in
		/// </param>
		public static void CreateSubDirectories(string directoryPath)
		{
			DirectoryInfo dr = new DirectoryInfo(directoryPath);
			if(!dr.Exists)
			{
				directoryPath = dr.FullName;
				dr = new DirectoryInfo(dr.Root.ToString());
				string strSubDir = "";
				if(dr.FullName[dr.FullName.Length - 1] == Path.DirectorySeparatorChar)
					strSubDir = directoryPath.Substring(dr.Root.ToString().Length);
				else
					strSubDir = directoryPath.Substring(dr.Root.ToString().Length + 1);

				Directory.CreateDirectory(Path.Combine(dr.FullName, strSubDir));
			}
		}

	}
}
