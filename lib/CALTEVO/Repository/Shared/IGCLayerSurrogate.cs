using CALTEVO.Repository;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Actions;
using CALTEVO.Repository.Shared;

namespace CALTEVO.Repository.Shared {
/// <summary>
/// IGCLayerSurrogate is the interface for a geoediting layer
/// </summary>
public interface IGCLayerSurrogate {
	// Internal source layer
	object 					SourceLayer {get; set;} 

	// Determines the entity's render indices from its base render indices and local state
	void 					CurrentRenderIndices(int[] nBaseRenderIndices, ref int[] nCurrentRenderIndices, int nLocalState); 
	/// <summary>
	/// These members are write-only; the layer receives these objects but exposes no getter to read
	/// them back.
	/// </summary>
	object 					SymbologyObject {set;} 
	object 					WSQueue {set;} 
	object 					ActiveQueue {set;} 
	object 					SelectionQueue {set;} 

	int						NumEntities {get;}
	int						ID {get;}

	/// <summary>
	/// Entity takes a position, EntityByID takes an entity ID; the two arguments are not
	/// interchangeable.
	/// </summary>
	IGCEntitySurrogate		Entity(int nIndex);				
	IGCEntitySurrogate		EntityByID(int nEntityID);		

	int 					GenerateSymbologyArray(int renderOptions, int userFilter);
	void					GetSymbologyDefinition(int i, ref int RenderValue, ref int LineColor, 
						 							 ref int FillColor, ref int Style, ref int Width);


	string 					RendererField {get;}

	GCBaseGraphicType       BaseGraphicType {get;}

} // IGCLayerSurrogate
} // CALTEVO.Repository.Shared
