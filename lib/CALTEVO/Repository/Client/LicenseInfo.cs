/*
 * Pairs a client license broker reference with a counter, starting as null and zero.
 */
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Client
{
	public class LicenseInfo
	{
		public GCClientLicenseBroker	licBroker;
		public int						nCount;

		public LicenseInfo()
		{
			licBroker = null;
			nCount = 0;
		}
	}
}
