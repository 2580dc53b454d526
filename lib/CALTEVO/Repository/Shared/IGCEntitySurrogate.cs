using CALTEVO.Repository;
using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Shared
{
/// <summary>
/// IGCEntitySurrogate is the interface for a layer entity
/// </summary>
public interface IGCEntitySurrogate {
	/// <summary>
	/// The ref arguments carry the state, ID, point count, name, render indices and polygon
	/// direction alongside the returned coordinates.
	/// </summary>
	double[]				AllInformation(ref int nLocalState, ref int nID, ref int nNumPoints, ref string strName, ref int[] nBaseRenderIndices, ref int[] nCurrentRenderIndices, ref int nPolygonDirection);
	int 					NumPoints {get;} 

	double 					PointX(int nIndex); 
	double 					PointY(int nIndex); 
	void 					Points(int nIndex, ref double dfX, ref double dfY); 

	// Internal source entity
	object 					SourceEntity {get; set;} 

	// Fast access to underlying geospatial data
	double[]   				PointArray {get;} 

	GCBaseGraphicType       BaseGraphicType {get;}

	int							ID {get;}
	int[] 						BaseRenderIndices {get;}
} // IGCEntitySurrogate
} // CALTEVO.Repository.Shared
