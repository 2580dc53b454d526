/*
 * Acts as a remoting lease sponsor that renews every lease it is asked about by one fixed span
 * chosen at construction.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Remoting.Lifetime;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
	public class GCClientSponsor : MarshalByRefObject, ISponsor
	{
		TimeSpan m_TimeSpan;

		public GCClientSponsor(int nLeaseTime)
		{
			// A lease time of zero falls back to ten minutes.
			if (0 == nLeaseTime)
				nLeaseTime = 10;
			m_TimeSpan = TimeSpan.FromMinutes(nLeaseTime);
		}

		public TimeSpan Renewal(ILease lease)
		{
			return m_TimeSpan;
		}
	}
}
