/*
 * Declares an empty class holding only a default constructor.
 */
using System.Windows.Forms;

namespace CALTEVO.iDEMSLib.SAS
{
	public class SASUtil
	{
		public SASUtil()
		{
		}

	}
}
