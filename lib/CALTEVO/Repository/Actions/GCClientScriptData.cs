using System;

namespace CALTEVO.Repository.Actions
{
	/// <summary>
	/// Script data of a client command launched by a checklist step
	/// </summary>
	[Serializable]
	public class GCClientScriptData
	{
		public GCClientScriptData()
		{
		}
	}
}
