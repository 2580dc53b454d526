// Stand-in for Infragistics.Win.ValueListItem: a value with its display text, an item of combo editors and option sets.
namespace Infragistics.Win
{
	public class ValueListItem
	{
		public ValueListItem()
		{
		}

		public ValueListItem(object dataValue, string displayText)
		{
			DataValue = dataValue;
			DisplayText = displayText;
		}

		public object DataValue { get; set; }

		public string DisplayText { get; set; }

		public override string ToString()
		{
			return DisplayText ?? (DataValue == null ? "" : DataValue.ToString());
		}
	}
}
