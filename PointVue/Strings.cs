using System.Reflection;
using System.Resources;
using CALTEVO.Repository.Shared;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Strings contains all localizable strings of PointVue (string table CALTEVO.PointVue.Strings); a name
	/// without an entry is its own text.
	/// </summary>
	public class Strings
	{
		private Strings()
		{
		}

		private static ResourceStringsUtility m_stringUtility = new ResourceStringsUtility(new ResourceManager("CALTEVO.PointVue.Strings", Assembly.GetExecutingAssembly()));

		public static string GetString(string name)
		{
			return m_stringUtility.GetString(name);
		}
	}
}
