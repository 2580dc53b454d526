using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Menu definition
	/// </summary>
	public interface IGCMenu
	{
		int ID {get;}
		GCMenuType Type {get;}
		string DisplayText {get;}
		string CommandTag {get;}
		string CommandParam1 {get;}
		string[] UserOrGroupNames {get;}
		bool SystemSupplied {get;}
		IEnumerable SubItems {get;}
	}
}
