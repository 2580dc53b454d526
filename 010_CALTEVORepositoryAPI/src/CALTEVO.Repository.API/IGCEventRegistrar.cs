namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Event registrar of a session
	/// </summary>
	public interface IGCEventRegistrar
	{
	}
}
