/*
 * Holds an entity ID paired with an untyped shape object.
 */
namespace CALTEVO.Repository
{
	namespace Shared
	{
		public class GCClientEntityInfo
		{
			public int EntityID;
			public object Shape;
			
			public GCClientEntityInfo()
			{
			}
		}
	}
}
