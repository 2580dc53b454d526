/*
 * Looks up localizable strings by name through one static resource utility built over this
 * assembly's Strings resources.
 */
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using CALTEVO.Repository.Shared;

namespace CALTEVO.iDEMSControls
{
	/// <summary>
	/// Strings contains all localizable strings.
	/// </summary>
	public class Strings
	{ 
		/// <summary>
		/// The private constructor blocks instances, so callers use only the static method.
		/// </summary>
		private Strings()
		{
		}
    
		private static ResourceStringsUtility m_stringUtility = new ResourceStringsUtility(new System.Resources.ResourceManager("CALTEVO.iDEMSControls.Strings", System.Reflection.Assembly.GetExecutingAssembly()));

		public static string GetString(string name)
		{
			return m_stringUtility.GetString(name);
		}
	}
}
