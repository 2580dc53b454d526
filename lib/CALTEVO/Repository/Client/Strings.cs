using System.Resources;
using System.Reflection;

using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Client
{
	/// <summary>
	/// This class is an abstraction of the ResourceManager's GetString method.
	/// </summary>
	public class Strings
	{
		/// <summary>
		/// GetString method of the ResourcemManager object.
		/// </summary>
		/// <param name="name">The resource name whose value is returned.</param>
		/// <returns>
		/// Resource string.
		/// </returns>
		public static string GetString( string name )
		{
			// Every lookup goes through one shared utility built with this type, which reads the
			// "CALTEVO.Repository.Client.Strings" resources from this assembly, so renaming that
			// resource file breaks these lookups.
			return m_stringUtility.GetString( name );
		}

		/// <summary>
		/// Private constructor to prevent development of concrete class instances.
		/// </summary>
		private Strings()
		{    
		}
		
		/// <summary>
		/// Resource manager object to load Repository client resources
		/// </summary>
		private static ResourceStringsUtility m_stringUtility = new ResourceStringsUtility( new ResourceManager( "CALTEVO.Repository.Client.Strings", Assembly.GetExecutingAssembly() ) );
	}
}
