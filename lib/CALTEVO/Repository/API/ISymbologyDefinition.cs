/*
 * Declares read-only integer drawing settings for one render value.
 */
namespace CALTEVO.Repository.API
{
	public interface IGCSymbologyDefinition
	{
		// Data Members
		int RenderValue{get;}
		int LineColor{get;}
		int FillColor{get;}
		int Style{get;}
		int Width{get;}
	}
}
