namespace   CALTEVO.Repository.Shared
{
/// <summary>
/// This callback gets invoked by the Shell's Layer Management
/// plugin when it is asynchronously determined that this plugin is available
/// or unavailable for use.
/// </summary>
public delegate void ReacquireDelegate (bool bCommandAvailable);
}
