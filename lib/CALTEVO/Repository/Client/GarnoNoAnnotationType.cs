namespace CALTEVO.Repository.Client
{
	// The kinds of annotation
	public enum GarnoNoAnnotationType
	{
		/// <summary>
		/// Zero is the default, so an unassigned field of this type reads UNDEFINED.
		/// </summary>
		UNDEFINED = 0,
		FREE_FORM = 1,
		ONE_TO_ONE = 2,
		GROUP = 3,
	}
}
