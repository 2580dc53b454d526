using System;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Usage of a license by a user on a machine
	/// </summary>
	[Serializable]
	public class GCLicenseUsage
	{
		public string User;
		public string Machine;
		public bool Floating;
		/// <summary>
		/// CheckoutTime defaults to DateTime.MinValue (1 January 0001), so a usage that was never
		/// checked out has the earliest possible time.
		/// </summary>
		public DateTime CheckoutTime;
		public GCLockFileInfo DependentLockFile;
		public GCLockFileInfo[] LockFiles;

		public GCLicenseUsage()
		{
			// LockFiles starts as an empty array, so callers can loop over it without a null
			// check. DependentLockFile stays null until it is assigned.
			LockFiles = new GCLockFileInfo[0];
			DependentLockFile = null;
			User = "";
			Machine = "";
			Floating = false;
			CheckoutTime = new DateTime(1, 1, 1);
		}
	}
}
