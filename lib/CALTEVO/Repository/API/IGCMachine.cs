namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Machine
	/// </summary>
	public interface IGCMachine
	{
		int ID {get;}
		string MachineName {get;}
		string Description {get;}
		bool Enabled {get;}
		string[] UserOrGroupNames {get;}
	}
}
