// Stand-in for Infragistics.Win.UltraWinToolbars.OptionSet: state buttons with this OptionSetKey act as radio buttons; AllowAllUp lets the checked one be unchecked.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class OptionSet : KeyedSubObjectBase
	{
		public OptionSet(string key) : base(key)
		{
			AllowAllUp = true;
		}

		public bool AllowAllUp { get; set; }
	}
}
