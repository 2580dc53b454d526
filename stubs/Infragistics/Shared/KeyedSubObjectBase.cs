// Stand-in for Infragistics.Shared.KeyedSubObjectBase: the key and tag that tools, tabs, bands and columns carry.
namespace Infragistics.Shared
{
	public abstract class KeyedSubObjectBase
	{
		protected KeyedSubObjectBase(string key)
		{
			Key = key;
		}

		public string Key { get; set; }

		public object Tag { get; set; }
	}
}
