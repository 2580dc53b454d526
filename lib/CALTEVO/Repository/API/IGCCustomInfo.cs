using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API custom information
	/// </summary>
	public interface IGCCustomInfo
	{
		/// <summary>
		/// Contains tests a name before the string indexer reads or writes its value.
		/// </summary>
		bool Contains(string strName);
		object this[string strName] {get; set;}
		ICollection Columns {get;}
	}
}
