namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Point graphic
	/// </summary>
	public interface IGCPoint : IGCGraphic
	{
		int FontLookup {get; set;}
	}
}
