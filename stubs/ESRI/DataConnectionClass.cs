// Stand-in for ESRI MapObjects 2: the creatable data connection class.
namespace ESRI.MapObjects2.Core
{
	public class DataConnectionClass : DataConnection
	{
	}
}
