namespace CALTEVO.Repository.Shared
{
/// <summary>
/// Counst of Filter Options
/// </summary>
public enum USERFILTER : int {
	CURRENT_USER		 				= (1<<0),
	OTHER_USERS							= (1<<1),
	/// <summary>
	/// ALL_USERS has its own bit and is not CURRENT_USER OR OTHER_USERS.
	/// </summary>
	ALL_USERS							= (1<<2)
} // USERFILTER
} // CALTEVO.Repository.Shared
