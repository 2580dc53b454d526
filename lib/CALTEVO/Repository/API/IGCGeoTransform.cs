namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Geographic (datum) transformation
	/// </summary>
	public interface IGCGeoTransform
	{
		int Type {get;}
		int Stage1Transform {get;}
		int Stage1Direction {get;}
		int Stage2Transform {get;}
		int Stage2Direction {get;}
		int CustomMethod {get;}
		double DeltaX {get;}
		double DeltaY {get;}
		double DeltaZ {get;}
		double RotationX {get;}
		double RotationY {get;}
		double RotationZ {get;}
		double DeltaScale {get;}
	}
}
