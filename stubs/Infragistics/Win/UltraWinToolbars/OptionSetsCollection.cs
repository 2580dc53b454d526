// Stand-in for Infragistics.Win.UltraWinToolbars.OptionSetsCollection: the option sets of a toolbars manager.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class OptionSetsCollection : KeyedSubObjectsCollectionBase<OptionSet>
	{
		public OptionSet Add(OptionSet optionSet)
		{
			m_items.Add(optionSet);
			return optionSet;
		}
	}
}
