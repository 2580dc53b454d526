namespace CALTEVO.iDEMSLib
{
	/// <summary>
	/// The class, return and source filters chosen for LAS output (DefineOutput.PointFilter).
	/// </summary>
	public class LASPointFilter
	{
		public ClassFilter classFilter;
		public ReturnFilter returnFilter;
		public SourceFilter sourceFilter;

		public LASPointFilter(ClassFilter classFilter, ReturnFilter returnFilter, SourceFilter sourceFilter)
		{
			this.classFilter = classFilter;
			this.returnFilter = returnFilter;
			this.sourceFilter = sourceFilter;
		}
	}
}
