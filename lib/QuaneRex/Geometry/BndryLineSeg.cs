using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;

namespace QuaneRex.Geometry
{
	/// <summary>
	/// Summary description for BndryLineSeg.
	/// </summary>
	public class BndryLineSeg
	{
		public BndryLineSeg()
		{
		}
	
		public double m;
		public double b;
		public double mr;
		public double xntr;
		public double tx;
		public double ty;
		public double bx;
		public double by;
	}

	/// <summary>
	/// Summary description for EntitywBndry.
	/// </summary>
	public class EntitywBndry//same for POLY and LSEG
	{
		public IGCEntity e; 
		public BndryLineSeg[] aLineSegs;

		public EntitywBndry(IGCEntity e, BndryLineSeg[] aLSegs)
		{
			this.e = e;
			// The array reference is kept as given, so later changes the caller makes to it show
			// through here.
			aLineSegs = aLSegs;
		}
	}
}
