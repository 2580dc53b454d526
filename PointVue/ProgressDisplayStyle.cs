namespace CALTEVO.PointVue
{
	/// <summary>
	/// How a StatusBarProgressPanel shows its progress.
	/// </summary>
	public enum ProgressDisplayStyle { Infinite, LeftToRight };
}
