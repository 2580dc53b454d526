// Stand-in for ESRI MapObjects 2: a datum transformation, predefined (one or two PROJ database operations) or custom (3 or 7 parameters).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ESRI.MapObjects2.Core
{
	public class GeoTransformation
	{
		private Dictionary<ParameterTypeConstants, double> m_params = new Dictionary<ParameterTypeConstants, double>();

		/// <summary>The predefined transformation: an EPSG (else ESRI) coordinate operation code.</summary>
		public GeographicTransformationConstants Type { get; set; }
		public DirectionConstants Direction { get; set; }

		/// <summary>A second predefined transformation applied after the first (0: none).</summary>
		public GeographicTransformationConstants SecondType { get; set; }
		public DirectionConstants SecondDirection { get; set; }

		/// <summary>The custom method (0: the transformation is predefined); its parameters are set with SetParameter.</summary>
		public MethodConstants Method { get; set; }

		public void SetParameter(ParameterTypeConstants parameter, double dValue)
		{
			m_params[parameter] = dValue;
		}

		public double GetParameter(ParameterTypeConstants parameter)
		{
			double dValue;
			m_params.TryGetValue(parameter, out dValue);
			return dValue;
		}

		/// <summary>Adds the PROJ operations from the source's geographic CRS to the target's (longitude/latitude in degrees).</summary>
		internal void AddSteps(List<KeyValuePair<PjHandle, int>> steps, PjHandle fromGeo, PjHandle toGeo)
		{
			if (Method != 0)
			{
				steps.Add(new KeyValuePair<PjHandle, int>(Proj.Check(Proj.proj_create(IntPtr.Zero, CustomPipeline(fromGeo, toGeo)), "custom transformation"), Proj.PJ_FWD));
				return;
			}
			AddPredefined(steps, Type, Direction);
			if (SecondType != 0)
				AddPredefined(steps, SecondType, SecondDirection);
		}

		private static void AddPredefined(List<KeyValuePair<PjHandle, int>> steps, GeographicTransformationConstants type, DirectionConstants direction)
		{
			PjHandle op = Proj.Check(Proj.FromDatabase((int)type, Proj.PJ_CATEGORY_COORDINATE_OPERATION), "transformation " + (int)type);
			steps.Add(new KeyValuePair<PjHandle, int>(Proj.Check(Proj.proj_normalize_for_visualization(IntPtr.Zero, op), "normalize"),
				direction == DirectionConstants.moDirectionReverse ? Proj.PJ_INV : Proj.PJ_FWD));
		}

		/// <summary>
		/// A PROJ pipeline for the custom method: Molodensky on the source ellipsoid, or a geocentric
		/// translation / Helmert shift between the two ellipsoids (rotations in arc-seconds, scale in ppm).
		/// </summary>
		private string CustomPipeline(PjHandle fromGeo, PjHandle toGeo)
		{
			double[] from = Ellipsoid(fromGeo), to = Ellipsoid(toGeo);
			double dx = GetParameter(ParameterTypeConstants.moXTranslation);
			double dy = GetParameter(ParameterTypeConstants.moYTranslation);
			double dz = GetParameter(ParameterTypeConstants.moZTranslation);
			string strShift;
			switch (Method)
			{
				case MethodConstants.moMolodensky:
				case MethodConstants.moMolodenskyAbridged:
					return Format("+proj=pipeline +step +proj=unitconvert +xy_in=deg +xy_out=rad +step +proj=molodensky +a={0} +b={1} +da={2} +df={3} +dx={4} +dy={5} +dz={6}{7} +step +proj=unitconvert +xy_in=rad +xy_out=deg",
						from[0], from[1], to[0] - from[0], (to[0] - to[1]) / to[0] - (from[0] - from[1]) / from[0], dx, dy, dz,
						Method == MethodConstants.moMolodenskyAbridged ? " +abridged" : "");
				case MethodConstants.moGeocentricTranslation:
					strShift = Format("+x={0} +y={1} +z={2}", dx, dy, dz);
					break;
				case MethodConstants.moPositionVector:
				case MethodConstants.moCoordinateFrame:
				case MethodConstants.moSevenParameter:
					strShift = Format("+x={0} +y={1} +z={2} +rx={3} +ry={4} +rz={5} +s={6} +convention={7}", dx, dy, dz,
						GetParameter(ParameterTypeConstants.moXRotation), GetParameter(ParameterTypeConstants.moYRotation),
						GetParameter(ParameterTypeConstants.moZRotation), GetParameter(ParameterTypeConstants.moScaleDifference),
						Method == MethodConstants.moCoordinateFrame ? "coordinate_frame" : "position_vector");
					break;
				default:
					throw new NotSupportedException("Datum transformation method " + (int)Method);
			}
			return Format("+proj=pipeline +step +proj=unitconvert +xy_in=deg +xy_out=rad +step +proj=cart +a={0} +b={1} +step +proj=helmert {2} +step +inv +proj=cart +a={3} +b={4} +step +proj=unitconvert +xy_in=rad +xy_out=deg",
				from[0], from[1], strShift, to[0], to[1]);
		}

		/// <summary>Semi-major and semi-minor axes of a CRS's ellipsoid.</summary>
		private static double[] Ellipsoid(PjHandle crs)
		{
			double a, b, dInvFlattening;
			int bComputed;
			Proj.proj_ellipsoid_get_parameters(IntPtr.Zero, Proj.Check(Proj.proj_get_ellipsoid(IntPtr.Zero, crs), "ellipsoid"), out a, out b, out bComputed, out dInvFlattening);
			return new double[] { a, b };
		}

		private static string Format(string strFormat, params object[] args)
		{
			for (int i = 0; i < args.Length; i++)
				if (args[i] is double)
					args[i] = ((double)args[i]).ToString("R", CultureInfo.InvariantCulture);
			return string.Format(strFormat, args);
		}
	}
}
