/*
 * Declares a read-only vertical coordinate system: name, type, data file path, units with a scale
 * factor, and a horizontal datum name.
 */
using System;

namespace CALTEVO.Repository.API
{
	public interface IGCVerticalCoordinateSystem
	{
		// Data Members
		String Name{get;}
		String Description{get;}
		GCVerticalCoordinateSystemType Type{get;}
		IGCCustomInfo CustomInfo{get;}
		String PathToDataFiles{get;}
		String Units{get;}
		double UnitScaleFactor{get;}
		String HorizontalDatum{get;}

	}
}
