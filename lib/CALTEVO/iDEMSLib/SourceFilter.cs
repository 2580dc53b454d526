namespace CALTEVO.iDEMSLib
{
	/// <summary>
	/// The source IDs chosen for LAS output; { -1 } stands for all sources.
	/// </summary>
	public class SourceFilter
	{
		public int[] sourceIds;

		public SourceFilter(int[] sourceIds)
		{
			this.sourceIds = sourceIds;
		}
	}
}
