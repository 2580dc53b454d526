// Stand-in for ESRI MapObjects 2: the PROJ C API functions the stand-in calls (Debian's libproj.so.25, PROJ 9).
using System;
using System.Runtime.InteropServices;

namespace ESRI.MapObjects2.Core
{
	/// <summary>
	/// P/Invoke declarations of PROJ, all on PROJ's default context (IntPtr.Zero).
	/// </summary>
	internal static class Proj
	{
		private const string LIB = "libproj.so.25";

		internal const int PJ_FWD = 1;
		internal const int PJ_INV = -1;
		internal const int PJ_CATEGORY_DATUM = 2;
		internal const int PJ_CATEGORY_CRS = 3;
		internal const int PJ_CATEGORY_COORDINATE_OPERATION = 4;
		internal const int PJ_CATEGORY_DATUM_ENSEMBLE = 5;
		internal const int PJ_TYPE_GEOGRAPHIC_2D_CRS = 12;
		internal const int PJ_TYPE_GEOGRAPHIC_3D_CRS = 13;
		internal const int PJ_TYPE_PROJECTED_CRS = 15;
		internal const int PJ_WKT1_ESRI = 5;

		[DllImport(LIB)] internal static extern PjHandle proj_create(IntPtr ctx, string definition);
		[DllImport(LIB)] internal static extern PjHandle proj_create_from_database(IntPtr ctx, string auth, string code, int category, int usePROJAlternativeGridNames, IntPtr options);
		[DllImport(LIB)] internal static extern PjHandle proj_create_crs_to_crs_from_pj(IntPtr ctx, PjHandle source, PjHandle target, IntPtr area, IntPtr options);
		[DllImport(LIB)] internal static extern PjHandle proj_normalize_for_visualization(IntPtr ctx, PjHandle obj);
		[DllImport(LIB)] internal static extern IntPtr proj_destroy(IntPtr obj);
		[DllImport(LIB)] internal static extern UIntPtr proj_trans_generic(PjHandle op, int direction, double[] x, UIntPtr sx, UIntPtr nx, double[] y, UIntPtr sy, UIntPtr ny, IntPtr z, UIntPtr sz, UIntPtr nz, IntPtr t, UIntPtr st, UIntPtr nt);
		[DllImport(LIB)] internal static extern int proj_get_type(PjHandle obj);
		[DllImport(LIB)] internal static extern IntPtr proj_get_name(PjHandle obj);
		[DllImport(LIB)] internal static extern IntPtr proj_get_id_auth_name(PjHandle obj, int index);
		[DllImport(LIB)] internal static extern IntPtr proj_get_id_code(PjHandle obj, int index);
		[DllImport(LIB)] internal static extern IntPtr proj_as_wkt(IntPtr ctx, PjHandle obj, int type, IntPtr options);
		[DllImport(LIB)] internal static extern PjHandle proj_crs_get_geodetic_crs(IntPtr ctx, PjHandle crs);
		[DllImport(LIB)] internal static extern PjHandle proj_crs_get_datum_forced(IntPtr ctx, PjHandle crs);
		[DllImport(LIB)] internal static extern PjHandle proj_crs_get_coordinate_system(IntPtr ctx, PjHandle crs);
		[DllImport(LIB)] internal static extern int proj_cs_get_axis_info(IntPtr ctx, PjHandle cs, int index, out IntPtr name, out IntPtr abbrev, out IntPtr direction, out double unitConvFactor, out IntPtr unitName, out IntPtr unitAuthName, out IntPtr unitCode);
		[DllImport(LIB)] internal static extern PjHandle proj_get_ellipsoid(IntPtr ctx, PjHandle obj);
		[DllImport(LIB)] internal static extern int proj_ellipsoid_get_parameters(IntPtr ctx, PjHandle ellipsoid, out double semiMajor, out double semiMinor, out int isInvFlatComputed, out double invFlattening);
		[DllImport(LIB)] internal static extern IntPtr proj_identify(IntPtr ctx, PjHandle obj, string auth, IntPtr options, out IntPtr confidence);
		[DllImport(LIB)] internal static extern int proj_list_get_count(IntPtr list);
		[DllImport(LIB)] internal static extern PjHandle proj_list_get(IntPtr ctx, IntPtr list, int index);
		[DllImport(LIB)] internal static extern void proj_list_destroy(IntPtr list);
		[DllImport(LIB)] internal static extern void proj_int_list_destroy(IntPtr list);
		[DllImport(LIB)] internal static extern int proj_uom_get_info_from_database(IntPtr ctx, string auth, string code, out IntPtr name, out double convFactor, out IntPtr category);
		[DllImport(LIB)] internal static extern PjHandle proj_alter_name(IntPtr ctx, PjHandle obj, string name);
		[DllImport(LIB)] internal static extern PjHandle proj_crs_alter_cs_linear_unit(IntPtr ctx, PjHandle crs, string name, double convFactor, string unitAuthName, string unitCode);
		[DllImport(LIB)] internal static extern PjHandle proj_crs_alter_parameters_linear_unit(IntPtr ctx, PjHandle crs, string name, double convFactor, string unitAuthName, string unitCode, int convertToNewUnit);
		[DllImport(LIB)] internal static extern int proj_errno(PjHandle obj);
		[DllImport(LIB)] internal static extern int proj_context_errno(IntPtr ctx);
		[DllImport(LIB)] internal static extern IntPtr proj_context_errno_string(IntPtr ctx, int err);

		/// <summary>The string PROJ returns (owned by PROJ), or null.</summary>
		internal static string Str(IntPtr p)
		{
			return p == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(p);
		}

		/// <summary>A PJ PROJ made, or an exception with PROJ's last error if it made none.</summary>
		internal static PjHandle Check(PjHandle pj, string what)
		{
			if (pj.IsInvalid)
				throw new InvalidOperationException("PROJ: " + what + ": " + Str(proj_context_errno_string(IntPtr.Zero, proj_context_errno(IntPtr.Zero))));
			return pj;
		}

		/// <summary>The object's first identifier code, or -1.</summary>
		internal static int IdCode(PjHandle pj)
		{
			int code;
			return int.TryParse(Str(proj_get_id_code(pj, 0)), out code) ? code : -1;
		}

		/// <summary>
		/// The EPSG (else ESRI) code of a CRS: its own identifier, else the best database entry that
		/// proj_identify finds equivalent (confidence 70 or more); -1 if none.
		/// </summary>
		internal static int Code(PjHandle crs)
		{
			string strAuth = Str(proj_get_id_auth_name(crs, 0));
			if (strAuth == "EPSG" || strAuth == "ESRI")
				return IdCode(crs);
			PjHandle match = Identify(crs);
			return match == null ? -1 : IdCode(match);
		}

		/// <summary>The best database CRS (EPSG first, then ESRI) equivalent to crs, or null.</summary>
		internal static PjHandle Identify(PjHandle crs)
		{
			foreach (string strAuth in new string[] { "EPSG", "ESRI" })
			{
				IntPtr confidence;
				IntPtr list = proj_identify(IntPtr.Zero, crs, strAuth, IntPtr.Zero, out confidence);
				if (list == IntPtr.Zero)
					continue;
				try
				{
					if (proj_list_get_count(list) > 0 && Marshal.ReadInt32(confidence) >= 70)
						return proj_list_get(IntPtr.Zero, list, 0);
				}
				finally
				{
					proj_list_destroy(list);
					proj_int_list_destroy(confidence);
				}
			}
			return null;
		}

		/// <summary>A CRS, transformation or datum from the database, by EPSG code, else by ESRI code; invalid if neither has it.</summary>
		internal static PjHandle FromDatabase(int code, int category)
		{
			PjHandle pj = proj_create_from_database(IntPtr.Zero, "EPSG", code.ToString(), category, 0, IntPtr.Zero);
			if (pj.IsInvalid)
				pj = proj_create_from_database(IntPtr.Zero, "ESRI", code.ToString(), category, 0, IntPtr.Zero);
			return pj;
		}

		/// <summary>An operation between two CRSs whose input and output are in longitude/latitude or easting/northing order.</summary>
		internal static PjHandle Operation(PjHandle source, PjHandle target)
		{
			PjHandle op = Check(proj_create_crs_to_crs_from_pj(IntPtr.Zero, source, target, IntPtr.Zero, IntPtr.Zero), "no operation");
			return Check(proj_normalize_for_visualization(IntPtr.Zero, op), "normalize");
		}

		/// <summary>Applies an operation in place to x/y arrays; z is left alone. Throws if PROJ could not do it (e.g. a missing grid).</summary>
		internal static void Trans(PjHandle op, int direction, double[] x, double[] y)
		{
			UIntPtr n = (UIntPtr)x.Length;
			UIntPtr stride = (UIntPtr)sizeof(double);
			proj_trans_generic(op, direction, x, stride, n, y, stride, n, IntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero, IntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero);
			int err = proj_errno(op);
			if (err != 0)
				throw new InvalidOperationException("PROJ: transformation failed: " + Str(proj_context_errno_string(IntPtr.Zero, err)));
		}
	}
}
