/*
 * Declares a mutable point with X, Y and Z as doubles.
 */
namespace CALTEVO.Repository.API
{
	public interface IGCSinglePoint
	{
		// Data Members
		double X{get;set;}
		double Y{get;set;}
		double Z{get;set;}
	}
}
