/*
 * Declares coordinate systems, each combining horizontal and vertical systems with an optional
 * local adjustment, and a collection that creates, finds, adds and removes them.
 */
using System.Collections;

namespace CALTEVO.Repository.API
{
	/// <summary>
	/// Repository Framework API Coordinate System
	/// </summary>
	public interface IGCCoordinateSystem
	{
		int ID {get;}
		bool Geocentric {get;}
		bool Geographic {get;}
		GCLocalCoordinateSystemAdjustmentType LocalAdjustmentType {get;}
		object LocalAdjustmentData {get;}
		IGCHorizontalCoordinateSystem HorizontalCoordinateSystem {get;}
		IGCVerticalCoordinateSystem VerticalCoordinateSystem {get;}
	}

	/// <summary>
	/// Specialized typed collection for IGCCoordinateSystem
	/// </summary>
	public interface IGCCoordinateSystemsCollection : IEnumerable
	{
		IGCCoordinateSystem FindByID(int nCoordSysID);
		IGCCoordinateSystem CreateGeocentric();
		/// <summary>
		/// Creation overloads build a system from raw data in a stated format plus a vertical file
		/// name, optionally with a local adjustment, or derive a new system from an existing one
		/// with an adjustment.
		/// </summary>
		IGCCoordinateSystem Create(GCCoordinateSystemDataFormat format, string strName, byte[] data, string strVertCSFile);
		IGCCoordinateSystem Create(GCCoordinateSystemDataFormat format, string strName, byte[] data, string strVertCSFile, GCLocalCoordinateSystemAdjustmentType localType, object objLocalData);
		IGCCoordinateSystem Create(IGCCoordinateSystem iGCCoordSystem, GCLocalCoordinateSystemAdjustmentType localType, object objLocalData);
		/// <summary>
		/// Find takes the same inputs as the fullest Create, so a match can be looked for before
		/// creating one.
		/// </summary>
		IGCCoordinateSystem Find(GCCoordinateSystemDataFormat format, byte[] data, string strVertCSFile, GCLocalCoordinateSystemAdjustmentType localType, object objLocalData);
		int Count {get;}
		IGCCoordinateSystem this[int index] {get;}
		int Add(IGCCoordinateSystem gcCoordSystem);
		void Remove(IGCCoordinateSystem gcCoordSystem);
	}
}
