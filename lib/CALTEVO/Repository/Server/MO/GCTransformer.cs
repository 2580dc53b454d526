/*
 * Builds, for one source and target coordinate system pair, the MapObjects coordinate systems,
 * datum transformations, geoid grids and local translate-scale-rotate matrices needed to move
 * points between them, then applies them on demand in either direction. The constructor hands
 * everything to construct, which fills the private fields; the instance transform methods only
 * read those fields, apart from scratch arrays for longitude, latitude, height and measures that
 * are reused between calls. TransformPoints runs a fixed pipeline: earth-centred to WGS84
 * conversion for a geocentric source, geoid height adjustment on a WGS84 copy of the positions,
 * height unit scaling, the MapObjects horizontal transform, the local scale-rotate matrix, zeroing
 * of heights for True vertical systems, and conversion back to earth-centred coordinates. Static
 * helpers turn repository coordinate system bytes into MapObjects objects through temporary files,
 * and compare systems by name or by datum type.
 */
using System;
using ESRI.MapObjects2.Core;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
using CALTEVO.Repository.Client;



namespace CALTEVO.Repository.Server.MO
{
	/// <summary>
	/// One instance serves one source/target pair; each transform method picks the direction per
	/// call through bFromSrcToTrg, reading the forward or reverse members of each field pair.
	/// </summary>
	public class GCTransformer
	{
		// Private Variables

			GeoCoordSys m_srcgcs;
			/// <summary>
			/// After construct finishes, the source side holds either m_srcpcs or m_srcgcs
			/// depending on whether the source resolved to a projected or geographic system; the
			/// transform methods test the geographic field for null to choose which Transform to
			/// call. The target pair works the same way.
			/// </summary>
			ProjCoordSys m_srcpcs;
			GeoCoordSys m_trggcs;
			ProjCoordSys m_trgpcs;
			
			/// <summary>
			/// Loaded only when a vertical transform is valid and required in some direction and
			/// that side's vertical type is Geoid; otherwise they stay null.
			/// </summary>
			Geoid m_srcGeoid;
			Geoid m_tgtGeoid;

			/// <summary>
			/// Non-null only when a vertical transform is needed in at least one direction;
			/// construct uses this to decide whether to look up datum-to-WGS84 transforms, and
			/// TransformPoints uses it as the lat/lon target for geoid lookups.
			/// </summary>
			GeoCoordSys m_moWGS84gcs;
			/// <summary>
			/// Set only when the two horizontal systems differ by name and their datum types
			/// differ; otherwise they stay null and null is passed to MapObjects as the
			/// transformation.
			/// </summary>
			GeoTransformation m_moGeoXfrm;
			GeoTransformation m_moGeoXfrmRev;
			/// <summary>
			/// Set only for a side whose datum is neither DATUM_NAD83 nor DATUM_WGS84; for those
			/// two datums null is passed when projecting to WGS84 for the geoid lookup.
			/// </summary>
			GeoTransformation m_moGeoXfrmSrcToWGS84;
			GeoTransformation m_moGeoXfrmTgtToWGS84;

			/// <summary>
			/// The MapObjects coordinate system objects passed as the "from" system to Transform:
			/// m_srcobj for forward calls, m_trgobj for reverse calls.
			/// </summary>
			object m_srcobj;
			object m_trgobj;

			/// <summary>
			/// These may be replacements built from an LPS vertical system rather than the objects
			/// passed to the constructor, so all later vertical checks read the replacement.
			/// </summary>
			IGCCoordinateSystem m_igccsSrc;
			IGCCoordinateSystem m_igccsTgt;

			/// <summary>
			/// Taken from the objects passed in, before any LPS replacement, so the public ID
			/// properties always report the caller's systems.
			/// </summary>
			int m_igccsSrcID;
			int m_igccsTgtID;

			/// <summary>
			/// A geocentric source means forward inputs are earth-centred X/Y/Z that are first
			/// converted to WGS84 longitude, latitude and height, and reverse outputs are converted
			/// back.
			/// </summary>
			bool m_bSrcGeocentric;
			bool m_bTgtGeocentric;

			/// <summary>
			/// Keep the enum default when the coordinate system has no vertical system.
			/// </summary>
			GCVerticalCoordinateSystemType m_srcVerticalCoordinateSystemType;
			GCVerticalCoordinateSystemType m_tgtVerticalCoordinateSystemType;

			/// <summary>
			/// True only when the horizontal systems differ by name; while false, every horizontal
			/// transform leaves coordinates as they are and reports success.
			/// </summary>
			bool m_bMOTranformValid;
			bool m_bHorizOnly;

			/// <summary>
			/// Set only when horizontal-only is off and the system's local adjustment type is
			/// TranslateScaleRotate.
			/// </summary>
			bool m_bSrcTSRXfrmReqd;
			bool m_bTgtTSRXfrmReqd;
			/// <summary>
			/// Both pairs start true and construct clears them. Required false means heights are
			/// left to unit scaling alone; required true with valid false makes TransformPoints
			/// throw for that direction.
			/// </summary>
			bool m_bVertXfrmValidFwd = true;
			bool m_bVertXfrmValidRev = true;
			bool m_bVertXfrmReqdFwd = true;
			bool m_bVertXfrmReqdRev = true;

			/// <summary>
			/// Start as zero translation and identity matrix, so applying them unchanged is a
			/// no-op; construct fills translation from LocalAdjustmentData elements 0, 3 and 6.
			/// </summary>
			double[] m_adSrcTranslate = new double[3];
			double[,] m_adSrcScaleRotate = new double[3, 3] {{1,0,0}, {0,1,0}, {0,0,1}};
			double[] m_adTgtTranslate = new double[3];
			double[,] m_adTgtScaleRotate = new double[3, 3] {{1,0,0}, {0,1,0}, {0,0,1}};

			/// <summary>
			/// Scratch buffers that start empty and are reallocated only when the point count
			/// changes, so repeated calls with the same count reuse them.
			/// </summary>
			double[] m_aLat = new double[0];
			double[] m_aLon = new double[0];
			double[] m_aMeas = new double[0];
			double[] m_ah = new double[0];

			/// <summary>
			/// Stay 1 unless a vertical transform is needed; a geocentric source always keeps 1.
			/// </summary>
			double m_dSrcUnitScale = 1;
			double m_dTgtUnitScale = 1;

			// MapObjects constants
			private const GeographicCoordSysConstants GEOCS_WGS84 = (GeographicCoordSysConstants)4326;
			/// <summary>
			/// Datum codes compared with each side's datum type to decide whether a separate
			/// transform to WGS84 is needed for the geoid lookup.
			/// </summary>
			private const DatumConstants DATUM_NAD83 = (DatumConstants)6269;
			private const DatumConstants DATUM_WGS84 = (DatumConstants)6326;

			/// <summary>
			/// Method codes that GetMOGeoTransformFromGCGeoTransform checks to decide which
			/// parameters a custom transformation receives.
			/// </summary>
			private const MethodConstants METHOD_SEVEN_PARAMETER = (MethodConstants)42607;
			private const MethodConstants METHOD_COORDINATE_FRAME = (MethodConstants)9607;
			private const MethodConstants METHOD_POSITION_VECTOR = (MethodConstants)9606;
			private const MethodConstants METHOD_GEOCENTRIC_TRANSLATION = (MethodConstants)9603;
			private const MethodConstants METHOD_MOLODENSKY = (MethodConstants)9604;
			private const MethodConstants METHOD_MOLODENSKY_ABRIDGED = (MethodConstants)9605;

			/// <summary>
			/// Parameter kinds passed to SetParameter and GetParameter on a GeoTransformation.
			/// </summary>
			private const ParameterTypeConstants PARAM_X_TRANSLATION = (ParameterTypeConstants)36071;
			private const ParameterTypeConstants PARAM_Y_TRANSLATION = (ParameterTypeConstants)36072;
			private const ParameterTypeConstants PARAM_Z_TRANSLATION = (ParameterTypeConstants)36073;
			private const ParameterTypeConstants PARAM_X_ROTATION = (ParameterTypeConstants)36074;
			private const ParameterTypeConstants PARAM_Y_ROTATION = (ParameterTypeConstants)36075;
			private const ParameterTypeConstants PARAM_Z_ROTATION = (ParameterTypeConstants)36076;
			private const ParameterTypeConstants PARAM_SCALE_DIFFERENCE = (ParameterTypeConstants)36077;

			// WGS84 ellipsoid terms used for earth centred conversion
			private const double DB_SEMI_MAJOR_AXIS_LENGTH = 6378137.0;
			private const double DB_AXIS_RATIO = 1.0033640904910452;
			private const double DB_SECOND_ECC_SQ_TIMES_MINOR_AXIS = 42841.32003228421;
			private const double DB_ECC_SQ_TIMES_MAJOR_AXIS = 42697.68116907364;
			private const double DB_ECCENTRICITY_SQRD = 0.006694381316844346;
			/// <summary>
			/// Multiply radians by this to get degrees and divide degrees by it to get radians; for
			/// example π/2 radians gives 90 degrees.
			/// </summary>
			private const double DB_RAD_TO_DEG = 180.0 / Math.PI;
		// End of Private Variable section

		public GCTransformer(IGCCredentials iGCCreds,
										IGCProject iGCProject,
										IGCCoordinateSystem srcCrdSys,
										IGCCoordinateSystem trgCrdSys,
										string strCommonFilesPath,
										bool bHorizOnly)
		{
			// If construct returns early, the remaining fields keep their defaults:
			// m_bMOTranformValid stays false, so the horizontal-only methods hand points back
			// unchanged. A missing datum transform surfaces here as a GCRepositoryException.
			construct(iGCCreds, iGCProject, srcCrdSys, trgCrdSys, strCommonFilesPath, bHorizOnly);
		}
		public bool HorizontalOnly { get { return m_bHorizOnly; } }
		/// <summary>
		/// These report the IDs of the systems passed in, not of any LPS replacement.
		/// </summary>
		public int	SrcCoordinateSystemID { get { return m_igccsSrcID; } }
		public int	TgtCoordinateSystemID { get { return m_igccsTgtID; } }

		/// <summary>
		/// Steps run in order: validate inputs, set the vertical requirement flags, swap in LPS
		/// replacements, record geocentric and vertical types, stop unless both horizontal systems
		/// are in MapObjects format, read TSR data and vertical validity, load geoids, resolve
		/// MapObjects systems, and finally look up datum transforms. The vertical steps depend on
		/// the replacements, so that order must be kept.
		/// </summary>
		private void construct(IGCCredentials iGCCreds,
									IGCProject iGCProject,
									IGCCoordinateSystem srcCrdSys,
									IGCCoordinateSystem trgCrdSys,
									string strCommonFilesPath,
									bool bHorizOnly)
		{
			//................................................	
			// Make sure we got some coordinate systems
			if (srcCrdSys == null || trgCrdSys == null 
						|| ((srcCrdSys.Geocentric == false && srcCrdSys.HorizontalCoordinateSystem == null) ||
							trgCrdSys.HorizontalCoordinateSystem == null))
				return;
			//................................................	
			// See if we only need to do horizontal transformation
			m_bHorizOnly = bHorizOnly;

			// If vertical coordinate is not geocentric or true then don't adjust for vertical coordinates
			if (bHorizOnly == true ||
				srcCrdSys.VerticalCoordinateSystem.Type == GCVerticalCoordinateSystemType.True ||
				trgCrdSys.VerticalCoordinateSystem.Type == GCVerticalCoordinateSystemType.True)
			{
				// Both inputs' VerticalCoordinateSystem is read here without a null check, so each
				// input must carry one.
				m_bVertXfrmReqdFwd = false;
				m_bVertXfrmReqdRev = false;
			}
			//................................................	
			// Reference the coordinate systems
			m_igccsSrc = srcCrdSys;
			// Held first, then possibly replaced by the LPS conversion below.
			m_igccsTgt = trgCrdSys;

			m_igccsSrcID = srcCrdSys.ID;
			m_igccsTgtID = trgCrdSys.ID;

			//................................................	
			// see if we have LPS vertical coordiantes that we need to replace with GC
			IGCCoordinateSystem replacementICSSrc;
			// A null replacement leaves the original system in place, and its LPS type then drives
			// the vertical validity checks further down.
			if (srcCrdSys.VerticalCoordinateSystem.Type == GCVerticalCoordinateSystemType.LPS)
			{
				replacementICSSrc = getReplacementGCCSWithGCVCS(srcCrdSys, iGCCreds, strCommonFilesPath);
				if (replacementICSSrc != null)
					m_igccsSrc = replacementICSSrc;
			}

			IGCCoordinateSystem replacementCSTgt;
			if (trgCrdSys.VerticalCoordinateSystem.Type == GCVerticalCoordinateSystemType.LPS)
			{
				replacementCSTgt = getReplacementGCCSWithGCVCS(trgCrdSys, iGCCreds, strCommonFilesPath);
				if (replacementCSTgt != null)
					m_igccsTgt = replacementCSTgt;
			}
			//................................................	
			// Note if we are geocentric
			m_bSrcGeocentric = m_igccsSrc.Geocentric;
			// Without a vertical system the type field keeps its default value.
			if (m_igccsSrc.VerticalCoordinateSystem != null)
				m_srcVerticalCoordinateSystemType = m_igccsSrc.VerticalCoordinateSystem.Type;

			m_bTgtGeocentric = m_igccsTgt.Geocentric;
			if (m_igccsTgt.VerticalCoordinateSystem != null)
				m_tgtVerticalCoordinateSystemType = m_igccsTgt.VerticalCoordinateSystem.Type;
			
			//................................................	
			if (m_bSrcGeocentric)
			{
				// A geocentric source is handled as WGS84 geographic, because ECFToWGS84 turns its
				// X/Y/Z into WGS84 degrees before any horizontal transform.
				m_srcgcs = new GeoCoordSysClass();
				((IMoGeoCoordSys)m_srcgcs).Type = GEOCS_WGS84;
			}

			//................................................	
			// If need be get local and/or TSR adjustment
			// At this point we probably don't have TSR or local adjustments
			// if we are geocentric and this will blow up
			if (m_bSrcGeocentric == false && m_igccsSrc.HorizontalCoordinateSystem.Format != GCCoordinateSystemDataFormat.MapObjects ||
				m_igccsTgt.HorizontalCoordinateSystem.Format != GCCoordinateSystemDataFormat.MapObjects)
			{
				// Since && binds tighter than ||, this stops when the source is non-geocentric and
				// not MapObjects format, or when the target is not MapObjects format; a geocentric
				// source skips its own format check.
				return;
			}
			//................................................	
			if (bHorizOnly == false)
			{
				//........................................................
				// See if we need to do Local and/or TSR Transforms
				double[] adSrcLocal = null;
				// LocalAdjustmentData is read as three triples of translate, scale and rotation in
				// degrees: X at indexes 0–2, Y at 3–5 and Z at 6–8. Build3x3ScaleRotateMatrix
				// takes the scale and rotation values of each triple.
				double[] adTgtLocal = null;
				if (m_igccsSrc.LocalAdjustmentType == GCLocalCoordinateSystemAdjustmentType.TranslateScaleRotate)
				{
					adSrcLocal = (double[])m_igccsSrc.LocalAdjustmentData;
					m_bSrcTSRXfrmReqd = true;
					m_adSrcTranslate[0] = adSrcLocal[0];
					m_adSrcTranslate[1] = adSrcLocal[3];
					m_adSrcTranslate[2] = adSrcLocal[6];
					Build3x3ScaleRotateMatrix(adSrcLocal, ref m_adSrcScaleRotate);
				}
				if (m_igccsTgt.LocalAdjustmentType == GCLocalCoordinateSystemAdjustmentType.TranslateScaleRotate)
				{
					adTgtLocal = (double[])m_igccsTgt.LocalAdjustmentData;
					m_bTgtTSRXfrmReqd = true;
					m_adTgtTranslate[0] = adTgtLocal[0];
					m_adTgtTranslate[1] = adTgtLocal[3];
					m_adTgtTranslate[2] = adTgtLocal[6];
					Build3x3ScaleRotateMatrix(adTgtLocal, ref m_adTgtScaleRotate);
				}
				//........................................................
				// If source is geocentric check if we need a forward 
				// vertical transformation
				if (m_bSrcGeocentric)
				{
					//...........................
					// State/Local is not valid at this point
					if (m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.LPS)
						m_bVertXfrmValidFwd = false;
					else if (m_tgtVerticalCoordinateSystemType != GCVerticalCoordinateSystemType.Geoid)
					{
						m_bVertXfrmReqdFwd = false;
					}
				}
				//........................................................
				// source is not geocentric
				else
				{
					//........................................................
					// Forward is for src->tgt.
					if (m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Unknown)
					{
						m_bVertXfrmReqdFwd = false;
					}
					else if (m_tgtVerticalCoordinateSystemType == m_srcVerticalCoordinateSystemType &&
								m_igccsTgt.VerticalCoordinateSystem.Name == m_igccsSrc.VerticalCoordinateSystem.Name)
					{
						m_bVertXfrmReqdFwd = false;
					}
					else if (m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Unknown ||
							 m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.LPS ||
							 m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.LPS)
					{
						// State/Local is not valid
						m_bVertXfrmValidFwd = false;
					}
					//........................................................
					// Reverse is for tgt->src.
					if (m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Unknown)
					{
						m_bVertXfrmReqdRev = false;
					}
					else if (m_tgtVerticalCoordinateSystemType == m_srcVerticalCoordinateSystemType &&
								m_igccsTgt.VerticalCoordinateSystem.Name == m_igccsSrc.VerticalCoordinateSystem.Name)
					{
						m_bVertXfrmReqdRev = false;
					}						
					else if(m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Unknown ||
							m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.LPS ||
							m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.LPS)
					{
							// state/local is not valid
							m_bVertXfrmValidRev = false;
					}
				}
				//........................................................
				// If we need a vertical transformation in either directions
				// Get geoid(s) and unit scales
				if ((m_bVertXfrmValidFwd && m_bVertXfrmReqdFwd) ||
					(m_bVertXfrmValidRev && m_bVertXfrmReqdRev))
				{
					// Geoid data paths are built by plain concatenation, so strCommonFilesPath
					// must already end with whatever separator PathToDataFiles expects.
					string strDataDir;
					// A geocentric source never gets a source geoid; its heights come straight out
					// of ECFToWGS84.
					bool bGetSourceGeoid = !m_bSrcGeocentric && m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid;
					if (bGetSourceGeoid)
					{
						strDataDir = strCommonFilesPath + m_igccsSrc.VerticalCoordinateSystem.PathToDataFiles;
						m_srcGeoid = new Geoid(strDataDir);
					}
					if (m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid)
					{
						strDataDir = strCommonFilesPath + m_igccsTgt.VerticalCoordinateSystem.PathToDataFiles;
						m_tgtGeoid = new Geoid(strDataDir);
					}
					// Creating this object also marks that vertical work exists, which the WGS84
					// datum lookup at the end of construct depends on.
					m_moWGS84gcs = new GeoCoordSysClass();
					((IMoGeoCoordSys)m_moWGS84gcs).Type = GEOCS_WGS84;
					if (!m_bSrcGeocentric)
					{
						m_dSrcUnitScale = m_igccsSrc.VerticalCoordinateSystem.UnitScaleFactor;
					}
					m_dTgtUnitScale = m_igccsTgt.VerticalCoordinateSystem.UnitScaleFactor;
				}
			}
			//................................................	
			// Get object from coordinate system and init. class variables
			// If needed get transformation(s)
			Datum datSrc;
			Datum datTgt;
			object ocrdSrc;
			object ocrdTgt;
			if (m_bSrcGeocentric)
				ocrdSrc = m_srcgcs;
			else
				ocrdSrc = GetMOCrdSysFromGCCrdSys(m_igccsSrc);

			ocrdTgt = GetMOCrdSysFromGCCrdSys(m_igccsTgt);

			// Anything that is not a ProjCoordSys is cast to GeoCoordSys, and the datum is taken
			// from the geographic base of a projected system.
			if (ocrdSrc is ProjCoordSys)
			{
				m_srcpcs = (ProjCoordSys)ocrdSrc;
				datSrc = ((IMoProjCoordSys)m_srcpcs).GeoCoordSys.Datum;
			}
			else
			{
				m_srcgcs = (GeoCoordSys)ocrdSrc;
				datSrc = m_srcgcs.Datum;
			}
			if (ocrdTgt is ProjCoordSys)
			{
				m_trgpcs = (ProjCoordSys)ocrdTgt;
				datTgt = ((IMoProjCoordSys)m_trgpcs).GeoCoordSys.Datum;
			}
			else
			{
				m_trggcs = (GeoCoordSys)ocrdTgt;
				datTgt = m_trggcs.Datum;
			}
			// Stored for use as the "from" system in later Transform calls.
			m_srcobj = ocrdSrc;
			m_trgobj = ocrdTgt;
			
			//................................................	
			// get the possible datum transformations if needed
			if (HorizCoordinateSystemsAreSame(ocrdSrc, ocrdTgt) == false)
			{
				m_bMOTranformValid = true;
				if (datSrc.Type != datTgt.Type)
				{
					IGCGeoTransform gtfFwd = null;
					IGCGeoTransform gtfRev = null;
					try
					{
						gtfFwd = iGCProject.GeoTransforms.FindByIDs(Convert.ToInt32(datSrc.Type), Convert.ToInt32(datTgt.Type));
						gtfRev = iGCProject.GeoTransforms.FindByIDs(Convert.ToInt32(datTgt.Type), Convert.ToInt32(datSrc.Type));
						if (gtfFwd == null || gtfRev == null)
							throw new System.Exception("");
					}
					catch
					{
						string strErr = "No datum tranforms defined between ids: " + datSrc.Name + " and " + datTgt.Name + "\n";
						throw new GCRepositoryException(strErr);
					}
					m_moGeoXfrm = GetMOGeoTransformFromGCGeoTransform(gtfFwd);
					m_moGeoXfrmRev = GetMOGeoTransformFromGCGeoTransform(gtfRev);
				}
			}
			//................................................	
			// Get transforms required for height adjustment
			if (m_moWGS84gcs != null)
			{

				// Runs whenever vertical work exists, whether or not a horizontal transform was
				// set up. Each side's transform is looked up with its own datum first and WGS84
				// second, and is used later to project that side's positions to WGS84 for the
				// geoid lookup.
				DatumConstants constNAD83 = DATUM_NAD83;
				DatumConstants constWGS84 = DATUM_WGS84;
				IGCGeoTransform gtfSrcToWGS84 = null;
				IGCGeoTransform gtfTgtFromWGS84 = null;
				string strErr;

				if (datSrc.Type != constNAD83 && datSrc.Type != constWGS84)
				{
					try
					{
						gtfSrcToWGS84 = iGCProject.GeoTransforms.FindByIDs(Convert.ToInt32(datSrc.Type), Convert.ToInt32(constWGS84));
						if (gtfSrcToWGS84 == null)
							throw new System.Exception("");
					}
					catch
					{
						strErr = "No datum transform defined from: " + datSrc.Name + " to WGS84\n";
						throw new GCRepositoryException(strErr);
					}
					this.m_moGeoXfrmSrcToWGS84 = GetMOGeoTransformFromGCGeoTransform(gtfSrcToWGS84);
				}

				if (datTgt.Type != constNAD83 && datTgt.Type != constWGS84)
				{
					try
					{
						gtfTgtFromWGS84 = iGCProject.GeoTransforms.FindByIDs(Convert.ToInt32(datTgt.Type), Convert.ToInt32(constWGS84));
						if (gtfTgtFromWGS84 == null)
							throw new System.Exception("");
					}
					catch
					{
						strErr = "No datum transform defined to: " + datTgt.Name + " from WGS84\n";
						throw new GCRepositoryException(strErr);
					}
					this.m_moGeoXfrmTgtToWGS84 = GetMOGeoTransformFromGCGeoTransform(gtfTgtFromWGS84);
				}
			}
		}

		/** 
	 * @return replacement GCCoordinatesSystem object
	 */
		private static IGCCoordinateSystem getReplacementGCCSWithGCVCS(IGCCoordinateSystem ics,IGCCredentials creds, string strCommonFilesPath)
		{
			// Only one CustomType value, compared after lowercasing, is converted; any other value
			// returns null, and the caller then keeps the original system. LPS2GC reports the
			// created vertical file through strVertCSFile, and an empty path also yields null.
			IGCCoordinateSystem newIcs = null;

			VertCSConverter conv = new VertCSConverter();
	
			String strVertCSFile;
			
			string customtype = ((string)ics.VerticalCoordinateSystem.CustomInfo["CustomType"]).ToLower();

			if (customtype == "leica")
			{
				String vcs = (string)ics.VerticalCoordinateSystem.CustomInfo["VCS"];
				String units = (string)ics.VerticalCoordinateSystem.CustomInfo["Units"];
				conv.LPS2GC(vcs,units,strCommonFilesPath,out strVertCSFile);
				
				if (strVertCSFile != "")
				{
					// The new repository system reuses the original horizontal definition and
					// takes its name from the MapObjects object, pairing it with the converted
					// vertical file.
					object oHorizCS = GCTransformer.GetMOCrdSysFromGCCrdSys(ics);
					String name = "";
					if (oHorizCS is GeoCoordSys)
						name = ((IMoGeoCoordSys)(oHorizCS as GeoCoordSys)).Name;
					else
						name = ((IMoProjCoordSys)(oHorizCS as ProjCoordSys)).Name;

					newIcs = GCTransformer.CreateGCCrdSysFromMOCrdSys(name,oHorizCS,strVertCSFile,creds);
				}
			}
			return newIcs;
		}

		/// <summary>
		/// Systems compare equal only when both are MapObjects objects of the same kind, projected
		/// or geographic, with equal Name; no other parameters are compared.
		/// </summary>
		public static bool HorizCoordinateSystemsAreSame(object oCrdSys1, object oCrdSys2)
		{
			// If they are not both MO CS then what are they
			if (!(oCrdSys1 is ProjCoordSys) && !(oCrdSys1 is GeoCoordSys))
				return false;
			if (!(oCrdSys2 is ProjCoordSys) && !(oCrdSys2 is GeoCoordSys))
				return false;
			
			bool bIsPro1 =  (oCrdSys1 is ProjCoordSys);
			bool bIsPro2 = (oCrdSys2 is ProjCoordSys);

			// if they are not the same type then they are not equal
			if (bIsPro1 != bIsPro2)
				return false;
			
			// We know they are the same type
			if (bIsPro2 == true) 
			{
				ProjCoordSys moP1 = (ProjCoordSys)oCrdSys1;
				ProjCoordSys moP2 = (ProjCoordSys)oCrdSys2;

				return (((IMoProjCoordSys)moP1).Name == ((IMoProjCoordSys)moP2).Name);
			}
			GeoCoordSys moG1 = (GeoCoordSys)oCrdSys1;
			GeoCoordSys moG2 = (GeoCoordSys)oCrdSys2;
			return (((IMoGeoCoordSys)moG1).Name == ((IMoGeoCoordSys)moG2).Name);
		}
		/// <summary>
		/// Returns true only when the conversion succeeds and the result is not projected; a null
		/// system or any failure yields false.
		/// </summary>
		public static bool IsGeographic(IGCHorizontalCoordinateSystem gcHorizCrdSys)
		{
			try
			{
				object ocrdSys = GetMOCrdSysFromGCHorizCrdSys(gcHorizCrdSys);
				if (ocrdSys != null)
				{
					if (ocrdSys is ProjCoordSys)
						return false;
					else
						return true;
				}
			}
			catch
			{
				// don't put message box since this is a server component
			}
			return false;
		}
		/// <summary>
		/// GetTempFileName creates a unique empty file, which FileMode.Create overwrites with the
		/// raw Data bytes before MapObjects reads it back. The file is deleted after the read, and
		/// any exception yields null.
		/// </summary>
		private static object GetMOCrdSysFromGCHorizCrdSys(IGCHorizontalCoordinateSystem gcHorizCrdSys)
		{
			try
			{
				if (gcHorizCrdSys == null)
					return null;
				string szFilePath = System.IO.Path.GetTempFileName();
				byte[] adata = gcHorizCrdSys.Data;
				
				System.IO.FileStream fs = System.IO.File.Open(szFilePath,System.IO.FileMode.Create);
				fs.Write(adata,0,adata.Length);
				fs.Close();

				object o = GetMOCrdSysFromFile(szFilePath);
				System.IO.File.Delete(szFilePath);
				return o;
			}
			catch (Exception e)
			{
				// don't put message box since this is a server component
				return null;
			}
		}

		/** 
		 * returns MO CoordinateSystems
		 * @return ProjCoordSys or GeoCoordSys
		 */
		public static object GetMOCrdSysFromGCCrdSys(IGCCoordinateSystem gcCrdSys)
		{
			try
			{
				if (gcCrdSys == null)
					return null;

				return GetMOCrdSysFromGCHorizCrdSys(gcCrdSys.HorizontalCoordinateSystem);
			}
			catch (Exception e)
			{
				// don't put message box since this is a server component
				return null;
			}
		}
		/** 
		 * returns MO CoordinateSystems
		 * @return ProjCoordSys or GeoCoordSys
		 */
		private static object GetMOCrdSysFromFile(string szFilePath)
		{
			// MapObjects resolves coordinate systems by directory plus file name, so the directory
			// becomes the connection database. Names ending in "adf" use the ArcInfo lookup;
			// temporary files end in ".tmp" and use FindCoordinateSystem.
			try
			{
				object ocrdSys = null;
				if (szFilePath == null || szFilePath.Length == 0 || !System.IO.File.Exists(szFilePath))
					return null;
				
				DataConnection dataConn = new DataConnectionClass();
				dataConn.Database = 	System.IO.Path.GetDirectoryName(szFilePath);
				if (szFilePath.EndsWith("adf"))
				{
					ocrdSys = dataConn.FindArcInfoCoordinateSystem(System.IO.Path.GetFileName(szFilePath));
				}
				else
				{
					ocrdSys = dataConn.FindCoordinateSystem(System.IO.Path.GetFileName(szFilePath));
				}
				
				// If the coordinates system type is set then set it again explicitly 
				// because we might not have got the type right on create because of a bug
				// in the mapobject classes which doesn't set the Type correctly if it is derived from a file
				if (ocrdSys is GeoCoordSys)
				{
					GeographicCoordSysConstants type = 
						(ocrdSys as GeoCoordSys).Type;

					if ((int)type != -1)
					{
						((IMoGeoCoordSys)(ocrdSys as GeoCoordSys)).Type = type;
					}
				}
				else
				{
					ProjectedCoordSysConstants type = 
						(ocrdSys as ProjCoordSys).Type;
					if ((int)type != -1)
					{
						((IMoProjCoordSys)(ocrdSys as ProjCoordSys)).Type = type;
					}
				}
				return ocrdSys;
			}
			catch (Exception e)
			{
				return null;
			}
		}

		/// <summary>
		/// Exports the MapObjects system to a temporary file, reads the bytes back and creates a
		/// repository system in MapObjects format under strName with the given vertical file. A
		/// shape that is neither projected nor geographic returns null, as does any exception.
		/// </summary>
		private static IGCCoordinateSystem CreateGCCrdSysFromMOCrdSys(string strName, object moCrdSys, string strVertCSFile, IGCCredentials iGCCreds)
		{
			try
			{
				string szFilePath = System.IO.Path.GetTempFileName();

				// Get a new IGCCoordinatesSystemsCollection
				IGCCoordinateSystemsCollection	iGCCrdSysCollection			= GCRepository.GetIGCCoordinateSystemsCollection(iGCCreds);

				if (moCrdSys is ProjCoordSys)
				{
					(moCrdSys as ProjCoordSys).Export(szFilePath);
				}
				else if (moCrdSys is GeoCoordSys)
				{
					(moCrdSys as GeoCoordSys).Export(szFilePath);
				}
				else
					return null;

				System.IO.FileStream fs = System.IO.File.Open(szFilePath,System.IO.FileMode.Open);
				long lSize = fs.Length;
				byte[] adata = new byte[lSize]; 
				fs.Read(adata,0,(int)lSize);
				fs.Close();

				System.IO.File.Delete(szFilePath);

				
				return iGCCrdSysCollection.Create(GCCoordinateSystemDataFormat.MapObjects,strName,adata,strVertCSFile);

			}
			catch (Exception e)
			{
				// don't put message box since this is a server component
				return null;
			}
		}
		/// <summary>
		/// Converts Earth Centered Rectangular coordinates to WGS84 longitude/latitude (degrees) and height (meters)
		/// </summary>
		/// <param name="x">X coordinates on input, longitudes on output</param>
		/// <param name="y">Y coordinates on input, latitudes on output</param>
		/// <param name="z">Z coordinates on input, heights on output</param>
		private static void ECFToWGS84(ref double[] x, ref double[] y, ref double[] z)
		{
			// Converts in place without iteration: p is the distance from the polar axis, the
			// reduced latitude gives a one-step geodetic latitude, and height is p/cos(lat) minus
			// the prime-vertical radius (secLat equals tanLat/sinLat). For example, x=0 and
			// y=6378137 gives atan2 = π/2, stored as longitude 90. The y and z arrays must be at
			// least as long as x.
			double lon, p, tanReduced, reduced, cosReduced, sinReduced, tanLat, lat, sinLat, secLat, radius;

			for(int i=0; i<x.Length; ++i)
			{
				lon = Math.Atan2(y[i], x[i]);  //Longitude in radians
				p = Math.Sqrt(x[i]*x[i]+y[i]*y[i]);
				tanReduced = z[i] * DB_AXIS_RATIO / p;
				reduced = Math.Atan(tanReduced);
				cosReduced = Math.Cos(reduced);
				sinReduced = tanReduced * cosReduced;
				tanLat = (z[i] + DB_SECOND_ECC_SQ_TIMES_MINOR_AXIS * sinReduced * sinReduced * sinReduced) /
							(p - DB_ECC_SQ_TIMES_MAJOR_AXIS * cosReduced * cosReduced * cosReduced);
				lat = Math.Atan(tanLat);
				sinLat = Math.Sin(lat);
				secLat = tanLat / sinLat;
				radius = DB_SEMI_MAJOR_AXIS_LENGTH / Math.Sqrt(1.0 - DB_ECCENTRICITY_SQRD * sinLat * sinLat);

				z[i] = p * secLat - radius;
				x[i] = lon * DB_RAD_TO_DEG;  //converting the longitude in radians to degrees
				y[i] = lat * DB_RAD_TO_DEG;  //converting the latitude in radians to degrees
			}
		}

		/// <summary>
		/// Converts WGS84 longitude/latitude (degrees) and height (meters) to Earth Centered Rectangular coordinates
		/// </summary>
		private static void WGS84ToECF(ref double[] x, ref double[] y, ref double[] z)
		{
			// Inverse of ECFToWGS84 using the same radius formula. For example, longitude 0,
			// latitude 0 and height 0 give radius 6378137, so x=6378137, y=0 and z=0.
			double lon, lat, sinLat, cosLat, radius;

			for(int i=0; i<x.Length; ++i)
			{
				lon = x[i] / DB_RAD_TO_DEG;
				lat = y[i] / DB_RAD_TO_DEG;
				sinLat = Math.Sin(lat);
				cosLat = Math.Cos(lat);
				radius = DB_SEMI_MAJOR_AXIS_LENGTH / Math.Sqrt(1.0 - DB_ECCENTRICITY_SQRD * sinLat * sinLat);

				x[i] = (radius + z[i]) * cosLat * Math.Cos(lon);
				y[i] = (radius + z[i]) * cosLat * Math.Sin(lon);
				z[i] = (radius * (1.0 - DB_ECCENTRICITY_SQRD) + z[i]) * sinLat;
			}
		}

		/// <summary>
		/// Transforms points in m_igccsSrc to points in m_igccsTgt
		/// </summary>
		/// <param name="gcPoints">The points you want to transform</param>
		/// <param name="bFromSrcToTrg">Whether you are transforming from the source to the target coordinate system (true) or vice versa (false)</param>
		/// <returns>The transformed points</returns>
		public IGCPointsCollection TransformPointsHoriz(IGCPointsCollection gcPoints, bool bFromSrcToTrg)
		{
			// A null collection gives null. An empty one gives an empty collection, because the
			// array overload returns true for zero points. Output points always have Z of 0, and
			// any failure gives null.
			GCPointsCollection pointsTxfd = null;

			if (gcPoints != null && gcPoints.Count >= 0)
			{
				try
				{
					pointsTxfd = new GCPointsCollection(gcPoints.Count);

					double[] x = new double[gcPoints.Count];
					double[] y = new double[gcPoints.Count];
					int i = 0;

					foreach(IGCSinglePoint point in gcPoints)
					{
						x[i] = point.X;
						y[i++] = point.Y;
					}

					if (!TransformPointsHoriz(ref x,ref y,bFromSrcToTrg))
						return null;

					for(int j=0; j<gcPoints.Count; ++j)
					{
						pointsTxfd.Add((IGCSinglePoint)new GCSinglePoint(x[j], y[j], 0));
					}

				}
				catch
				{
					pointsTxfd = null;
				}
			}
			return pointsTxfd;
		}
		/// <summary>
		/// Builds a closed five-point ring from the rectangle's corners, starting and ending at
		/// top-left. If MapObjects reports a negative area, the ring is reversed so the polygon's
		/// area comes out positive.
		/// </summary>
		private static Polygon GetMOPolyFromMORectangle(Rectangle moRect)
		{
			try
			{
				if (moRect == null)
					return null;
				Polygon moPoly = new PolygonClass();
				Points points = new PointsClass();
				Point p = new PointClass();
				p.X = ((IMoRectangle)moRect).Left;
				p.Y = ((IMoRectangle)moRect).Top;
				p.Z = 0;
				((IMoPoints)points).Add(p);

				p.X = ((IMoRectangle)moRect).Right;
				p.Y = ((IMoRectangle)moRect).Top;
				p.Z = 0;
				((IMoPoints)points).Add(p);

				p.X = ((IMoRectangle)moRect).Right;
				p.Y = ((IMoRectangle)moRect).Bottom;
				p.Z = 0;
				((IMoPoints)points).Add(p);

				p.X = ((IMoRectangle)moRect).Left;
				p.Y = ((IMoRectangle)moRect).Bottom;
				p.Z = 0;
				((IMoPoints)points).Add(p);

				p.X = ((IMoRectangle)moRect).Left;
				p.Y = ((IMoRectangle)moRect).Top;
				p.Z = 0;
				((IMoPoints)points).Add(p);

				((IMoParts)((IMoPolygon)moPoly).Parts).Add(points);
				if (((IMoPolygon)moPoly).Area < 0)
				{
					((IMoPoints)(((IMoParts)((IMoPolygon)moPoly).Parts).Item(0) as Points)).Reverse();
				}
				return moPoly;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Transforms a given Map Objects Object from one MO CoordinateSystem
		///  to another MO CoordinateSystem. It can be a MO transformation object
		/// </summary>
		/// <param name="moSrcCrdSys"></param>
		/// <param name="moTrgCrdSys"></param>
		/// <param name="moGeoTransform"></param>
		/// <param name="moSrcShape"></param>
		/// <returns></returns>
		public static object TransformMOShapeHoriz(object moSrcCrdSys, 
			object moTrgCrdSys, GeoTransformation moGeoTransform, object moSrcShape)
		{
			// Rectangles are first turned into polygons, so a rectangle input comes back as a
			// transformed polygon. The target system's kind picks which Transform runs. Null
			// arguments or any exception give null.
			object moTransformedShape = null;
			GeoCoordSys	  moTrgCrdSysGCS			= null;
			ProjCoordSys  moTrgCrdSysPCS			= null;
			try
			{
				if (moSrcCrdSys == null || moSrcShape == null || moTrgCrdSys == null)
					return null;

				object moSrc = null;
				
				if (moSrcShape is Rectangle)
				{
					moSrc = GetMOPolyFromMORectangle((Rectangle)moSrcShape);
				}
				else
				{
					moSrc = moSrcShape;
				}


				if (moTrgCrdSys is ProjCoordSys)
				{
					moTrgCrdSysPCS = (ProjCoordSys)moTrgCrdSys;
				}
				else
				{
					moTrgCrdSysGCS = (GeoCoordSys)moTrgCrdSys;
				}

				if (moTrgCrdSysGCS != null)
				{
					moTransformedShape = moTrgCrdSysGCS.Transform(moSrcCrdSys, moSrc, null, moGeoTransform);
				}
				else if (moTrgCrdSysPCS != null)
				{
					moTransformedShape = moTrgCrdSysPCS.Transform(moSrcCrdSys, moSrc, null, moGeoTransform);
				}
				return moTransformedShape;
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// Delegates to the horizontal version; shapes never get vertical adjustment.
		/// </summary>
		public bool TransformMOShape(object moShape, out object moTransformedShape, bool bFromSrcToTrg)
		{
			moTransformedShape = null;

			return TransformMOShapeHoriz(moShape, out moTransformedShape, bFromSrcToTrg);
		}

		/// <summary>
		/// The output starts as the input, so with no MapObjects transform the same object comes
		/// back with true. Forward calls use the target system with the forward transformation;
		/// reverse calls use the source system with the reverse one. Only an exception returns
		/// false.
		/// </summary>
		public bool TransformMOShapeHoriz(object moShape, out object moTransformedShape, bool bFromSrcToTrg)
		{
			moTransformedShape = moShape;
			if (m_bMOTranformValid)
			{
				try
				{
					if (bFromSrcToTrg)
					{
						if (m_trggcs != null)
						{
							moTransformedShape = m_trggcs.Transform(m_srcobj, moShape, null, m_moGeoXfrm);
						}
						else
						{
							moTransformedShape = m_trgpcs.Transform(m_srcobj, moShape, null, m_moGeoXfrm);
						}
					}
					else
					{
						if (m_srcgcs != null)
						{
							moTransformedShape = m_srcgcs.Transform(m_trgobj, moShape, null, m_moGeoXfrmRev);
						}
						else
						{
							moTransformedShape = m_srcpcs.Transform(m_trgobj, moShape, null, m_moGeoXfrmRev);
						}
					}
				}
				catch
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Transforms points in horizontal coordinates only
		/// </summary>
		/// <param name="ax">The x coordinates of the points you want to transform</param>
		/// <param name="ay">The y coordinates of the points you want to transform</param>
		/// <param name="bFromSrcToTrg">Whether they are going from the source to the target coordinate system</param>
		/// <returns></returns>
		public bool TransformPointsHoriz(ref double[] ax, ref double[] ay, bool bFromSrcToTrg)
		{
			// Zero points or no MapObjects transform leave the arrays untouched and return true.
			// The zero-filled az array serves as both Z and measures. Results are copied back only
			// when the output count matches the input count; otherwise the inputs stay as they
			// were and the method still returns true.
			if(ax.Length > 0)
			{
				//................................................	
				// Initialize
				if (m_bMOTranformValid)
				{
					try
					{
						//................................................	
						// Get points collection
						double[] az = new double[ax.Length];
						Points moPoints = new PointsClass();
						Points moPointsTgt = new PointsClass();

						moPoints.SetPoints(ref ax, ref ay, ref az, ref az);

						if (bFromSrcToTrg)
						{
							if (m_trggcs != null)
							{
								moPointsTgt = (Points)m_trggcs.Transform(m_srcobj,  moPoints, null, m_moGeoXfrm);
							}
							else
							{
								moPointsTgt = (Points)m_trgpcs.Transform(m_srcobj,  moPoints, null, m_moGeoXfrm);
							}
						}
						else
						{
							if (m_srcgcs != null)
							{
								moPointsTgt = (Points)m_srcgcs.Transform(m_trgobj,  moPoints, null, m_moGeoXfrmRev);
							}
							else
							{
								moPointsTgt = (Points)m_srcpcs.Transform(m_trgobj,  moPoints, null, m_moGeoXfrmRev);
							}
						}
						if (moPointsTgt.Count == ax.Length)
						{
							moPointsTgt.GetPoints(ref ax, ref ay, ref az, ref az);
						}
					}
					catch
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Transforms points in m_igccsSrc to points in m_igccsTgt
		/// </summary>
		/// <param name="gcPoints">The GCPoints you want to transform</param>
		/// <param name="bFromSrcToTrg">Whether you are transforming from the source to target or target to the source</param>
		/// <returns>returns the transformed points</returns>
		public IGCPointsCollection TransformPoints(IGCPointsCollection gcPoints, bool bFromSrcToTrg)
		{
			// Keeps Z, unlike TransformPointsHoriz. The exception the array overload throws for an
			// invalid vertical direction is caught here and turns into a null result.
			GCPointsCollection pointsTxfd = null;

			if (gcPoints != null && gcPoints.Count >= 0)
			{
				try
				{
					pointsTxfd = new GCPointsCollection(gcPoints.Count);

					double[] ax = new double[gcPoints.Count];
					double[] ay = new double[gcPoints.Count];
					double[] az = new double[gcPoints.Count];
					int i = 0;

					foreach(IGCSinglePoint point in gcPoints)
					{
						ax[i] = point.X;
						ay[i] = point.Y;
						az[i++] = point.Z;
					}

					if (!TransformPoints(ref ax,ref ay,ref az,bFromSrcToTrg))
						return null;

					for(int j=0; j<gcPoints.Count; ++j)
					{
						pointsTxfd.Add((IGCSinglePoint)new GCSinglePoint(ax[j], ay[j], az[j]));
					}

				}
				catch
				{
					pointsTxfd = null;
				}
			}
			return pointsTxfd;
		}
		/// <summary>
		/// Transforms points in m_igccsSrc to m_igccsTgt
		/// </summary>
		/// <param name="ax">The x coordinates of the points you want to transform</param>
		/// <param name="ay">The y coordinates of the points you want to transform</param>
		/// <param name="az">The z coordinates of the points you want to transform</param>
		/// <param name="bFromSrcToTrg">True if the points are going from source to target coordinate system, false if they are going from target to source</param>
		/// <returns></returns>
		public bool TransformPoints(ref double[] ax, ref double[] ay, ref double[] az, bool bFromSrcToTrg)
		{
			// Throws when the chosen direction requires a vertical transform that construct marked
			// invalid; later failures only set the returned status. The arrays are changed in
			// place.
			bool bStat = true;
			bool bDoVertTxf = false;
			if (bFromSrcToTrg)
			{
				if (m_bVertXfrmReqdFwd)
				{
					if (m_bVertXfrmValidFwd == false)
						throw new Exception("Invalid Forward Vertical Transformation");
					bDoVertTxf = true;
				}
			}
			else
			{
				if (m_bVertXfrmReqdRev)
				{
					if (m_bVertXfrmValidRev == false)
						throw new Exception("Invalid Reverse Vertical Transformation");
					bDoVertTxf = true;
				}
			}

			// if the source is geocentric then convert the points to latitude and longitude
			if (m_bSrcGeocentric && bFromSrcToTrg)
			{
				ECFToWGS84(ref ax, ref ay, ref az);
			}

			Points srcPoints;
			Points tgtPoints = null;
			// tgtPoints is created only when it is later used, for the geoid lookup or the
			// horizontal transform; the measures and height buffers are resized to match the point
			// count.
			if (bDoVertTxf || m_bMOTranformValid)
			{
				if (m_aMeas.Length != ax.Length)
				{
					m_aMeas = new double[ax.Length];
					m_ah    = new double[ax.Length];
				}
				tgtPoints = new PointsClass();
			}
			if (bFromSrcToTrg)
			{
				//................................................	
				// Get needed lat/lon and height from source
				// for forward vertical adjustment
				if (bDoVertTxf)
				{
					
					if (m_aLon.Length != ax.Length)
					{
						m_aLon = new double[ax.Length];
						m_aLat = new double[ax.Length];
					}
					// Positions already in WGS84, either by name or through the geocentric
					// conversion, are copied directly. Otherwise they are projected to WGS84 with
					// projected heights going into m_ah, so az keeps the original heights for the
					// geoid adjustment.
					if (m_bSrcGeocentric || HorizCoordinateSystemsAreSame(m_moWGS84gcs, m_srcobj))
					{
						Array.Copy(ax, m_aLon, ax.Length);
						Array.Copy(ay, m_aLat, ax.Length);
					}
					else
					{
						tgtPoints.SetPoints(ref ax, ref ay, ref az, ref m_aMeas);
						srcPoints = (Points)m_moWGS84gcs.Transform(m_srcobj, 
											tgtPoints, null, m_moGeoXfrmSrcToWGS84);
						srcPoints.GetPoints(ref m_aLon, ref m_aLat, ref m_ah, ref m_aMeas);
					}
					// Adjust is called with false for the geoid the heights come from and true for
					// the geoid they go to; with Geoid on both sides both calls run, in that
					// order, using the source unit scale.
					bool bGetSourceGeoid = !m_bSrcGeocentric && m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid;
					if (bGetSourceGeoid)
					{
						m_srcGeoid.Adjust(m_aLon, m_aLat, ref az, m_dSrcUnitScale, false);
						if (m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid)
						{
							m_tgtGeoid.Adjust(m_aLon, m_aLat, ref az, m_dSrcUnitScale, true);
						}
					}
					else if (m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid)
					{
						m_tgtGeoid.Adjust(m_aLon, m_aLat, ref az, m_dSrcUnitScale, true);
					}
				}
			}
			else
			{
				// Mirrors the forward block from the target side, projecting through m_trgobj and
				// the target-to-WGS84 transformation and applying the geoids in the opposite order
				// with the target unit scale.
				if (bDoVertTxf)
				{
					if (m_aLon.Length != ax.Length)
					{
						m_aLon = new double[ax.Length];
						m_aLat = new double[ax.Length];
					}
					if (HorizCoordinateSystemsAreSame(m_moWGS84gcs, m_trgobj))
					{
						Array.Copy(ax, m_aLon, ax.Length);
						Array.Copy(ay, m_aLat, ax.Length);
					}
					else
					{
						tgtPoints.SetPoints(ref ax, ref ay, ref az, ref m_aMeas);
						srcPoints = (Points)m_moWGS84gcs.Transform(m_trgobj, 
										tgtPoints, null, m_moGeoXfrmTgtToWGS84);
						srcPoints.GetPoints(ref m_aLon, ref m_aLat, ref m_ah, ref m_aMeas);
					}
					bool bGetTgtGeoid = !m_bTgtGeocentric && m_tgtVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid;
					if (bGetTgtGeoid)
					{
						m_tgtGeoid.Adjust(m_aLon, m_aLat, ref az, m_dTgtUnitScale, false);
						if (m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid)
						{
							m_srcGeoid.Adjust(m_aLon, m_aLat, ref az, m_dTgtUnitScale, true);
						}
					}
					else if (m_srcVerticalCoordinateSystemType == GCVerticalCoordinateSystemType.Geoid)
					{
						m_srcGeoid.Adjust(m_aLon, m_aLat, ref az, m_dTgtUnitScale, true);
					}
				}
			}

			//................................................	
			// Scale heights to the units of the other coordinate system
			if (bFromSrcToTrg)
			{
				if (m_dSrcUnitScale != m_dTgtUnitScale)
				{
					double dUnitScale = m_dSrcUnitScale / m_dTgtUnitScale;
					for(int i=0; i<az.Length; ++i)
					{
						az[i] *= dUnitScale;
					}
				}
			}
			else
			{
				if (m_dSrcUnitScale != m_dTgtUnitScale)
				{
					double dUnitScale = m_dTgtUnitScale / m_dSrcUnitScale;
					for(int i=0; i<az.Length; ++i)
					{
						az[i] *= dUnitScale;
					}
				}
			}


			//...............................................
			// Do horizontal transformation
			// If needed get transformation(s)
			if (m_bMOTranformValid)
			{
				try
				{
					tgtPoints.SetPoints(ref ax, ref ay, ref az, ref m_aMeas);
					if (bFromSrcToTrg)
					{
						if (m_trggcs != null)
						{
							srcPoints = (Points)m_trggcs.Transform(m_srcobj, 
								tgtPoints, null, m_moGeoXfrm);
						}
						else
						{
							srcPoints = (Points)m_trgpcs.Transform(m_srcobj, 
								tgtPoints, null, m_moGeoXfrm);
						}
					}
					else
					{
						if (m_srcgcs != null)
						{
							srcPoints = (Points)m_srcgcs.Transform(m_trgobj, 
								tgtPoints, null, m_moGeoXfrmRev);
						}
						else
						{
							srcPoints = (Points)m_srcpcs.Transform(m_trgobj, 
								tgtPoints, null, m_moGeoXfrmRev);
						}
					}
					//................................................	
					// Convert points
					srcPoints.GetPoints(ref ax, ref ay, ref az, ref m_aMeas);
				}
				catch
				{
					bStat = false;
				}
			}
			//................................................	
			// If needed, the apply scale and rotate parameters of the system the points are now in
			if (bFromSrcToTrg ? m_bTgtTSRXfrmReqd : m_bSrcTSRXfrmReqd)
			{
				double[,] adScaleRotate = bFromSrcToTrg ? m_adTgtScaleRotate : m_adSrcScaleRotate;
				double[] adTranslate = bFromSrcToTrg ? m_adTgtTranslate : m_adSrcTranslate;
				double dX, dY, dZ;
				for (int i=0; i<ax.Length; ++i)
				{
					dX = adScaleRotate[0, 0] * ax[i] +  
						adScaleRotate[0, 1] * ay[i] + 
						adScaleRotate[0, 2] * az[i] +  
						adTranslate[0];
					dY = adScaleRotate[1, 0] * ax[i] +  
						adScaleRotate[1, 1] * ay[i] + 
						adScaleRotate[1, 2] * az[i] +  
						adTranslate[1];
					dZ = adScaleRotate[2, 0] * ax[i] +  
						adScaleRotate[2, 1] * ay[i] + 
						adScaleRotate[2, 2] * az[i] +  
						adTranslate[2];

					ax[i] = dX;
					ay[i] = dY;
					az[i] = dZ;
				}
			}

			// Reads the possibly replaced systems; a True vertical system on either side zeroes
			// every height after all other steps.
			if (m_igccsSrc.VerticalCoordinateSystem.Type == GCVerticalCoordinateSystemType.True ||
				m_igccsTgt.VerticalCoordinateSystem.Type == GCVerticalCoordinateSystemType.True)
			{
				// The Origin Point for the Vertical Coordinate System is the Origin Point for Horizontal System.
				Array.Clear(az, 0, az.Length);
			}
			// Last step for reverse calls to a geocentric source: degrees and metres go back to
			// earth-centred X/Y/Z.
			if (m_bSrcGeocentric && !bFromSrcToTrg)
			{
				WGS84ToECF(ref ax, ref ay, ref az);
			}
			return bStat;
		}
		public bool VertTransformValidFwd { get { return m_bVertXfrmValidFwd; } }
		public bool VertTransformValidRev { get { return m_bVertXfrmValidRev; } }

		/// <summary>
		/// Reads each axis's scale and rotation from index pairs 1–2, 4–5 and 7–8 and turns the
		/// angles from degrees into radians. Each row is multiplied by its own axis scale, so with
		/// all rotations at 0 the matrix is diagonal with the three scales.
		/// </summary>
		private void Build3x3ScaleRotateMatrix(double[] adTSR, ref double[,] adMtx)
		{
			double dScaleX;
			double dScaleY;
			double dScaleZ;
			//................................................	
			// Get Parameters
			dScaleX = adTSR[1];
			double dAngRotX = adTSR[2] * Math.PI / 180; 
			dScaleY = adTSR[4];
			double dAngRotY = adTSR[5] * Math.PI / 180;
			dScaleZ = adTSR[7];
			double dAngRotZ = adTSR[8] * Math.PI / 180;

			//................................................	
			// Build the matrix
			adMtx[0,0] =  dScaleX * Math.Cos(dAngRotY) * Math.Cos(dAngRotZ);   
			adMtx[0,1] = -dScaleX * Math.Cos(dAngRotY) * Math.Sin(dAngRotZ);  
			adMtx[0,2] =  dScaleX * Math.Sin(dAngRotY); 

			adMtx[1,0] =  dScaleY * (Math.Sin(dAngRotX) * Math.Sin(dAngRotY) * Math.Cos(dAngRotZ) + 
								Math.Cos(dAngRotX) * Math.Sin(dAngRotZ)); 
			adMtx[1,1] =  dScaleY * (Math.Cos(dAngRotX) * Math.Cos(dAngRotZ) - 
								Math.Sin(dAngRotX) * Math.Sin(dAngRotY) * Math.Sin(dAngRotZ)); 
			adMtx[1,2] = -dScaleY * Math.Sin(dAngRotX) * Math.Cos(dAngRotY); 

			adMtx[2,0] =  dScaleZ * (Math.Sin(dAngRotX) * Math.Sin(dAngRotZ) - 
								Math.Cos(dAngRotX) * Math.Sin(dAngRotY) * Math.Cos(dAngRotZ)); 
			adMtx[2,1] =  dScaleZ * (Math.Cos(dAngRotX) * Math.Sin(dAngRotY) * Math.Sin(dAngRotZ) + 
								Math.Sin(dAngRotX) * Math.Cos(dAngRotZ)); 
			adMtx[2,2] =  dScaleZ * Math.Cos(dAngRotX) * Math.Cos(dAngRotY);
		}			

		/// <summary>
		/// Return the resolved MapObjects systems so callers can pass them to the static
		/// TransformMOShapeHoriz.
		/// </summary>
		public Object SrcMapObjectsCoordSys { get { return m_srcobj; } }
		public Object TgtMapObjectCoordSys { get { return m_trgobj; } }

		/// <summary>
		/// A null system gives null; otherwise the MapObjects object is resolved and its datum
		/// taken by the object overload.
		/// </summary>
		public static Datum GetMOHorizontalDatumFromCrdSys(IGCCoordinateSystem gcCrdSys)
		{
			try
			{
				if (gcCrdSys == null)
					return null;

				object oCrdSys = GetMOCrdSysFromGCCrdSys(gcCrdSys);
				return GetMOHorizontalDatumFromCrdSys(oCrdSys);
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// For a projected system this returns its geographic base's datum; anything else,
		/// including null, returns null.
		/// </summary>
		public static Datum GetMOHorizontalDatumFromCrdSys(object moCrdSys)
		{
			try
			{
				if (moCrdSys is ProjCoordSys)
					return (moCrdSys as ProjCoordSys).GeoCoordSys.Datum;
				else if (moCrdSys is GeoCoordSys)
					return (moCrdSys as GeoCoordSys).Datum;
				else
					return null;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Equal IDs return true without resolving anything, and a null input returns false.
		/// Otherwise only the datum types of the resolved systems are compared, and any exception
		/// returns true.
		/// </summary>
		public static bool HorizontalDatumsAreSame(IGCCoordinateSystem gcCrdSys1, IGCCoordinateSystem gcCrdSys2)
		{
			try
			{
				if (gcCrdSys1 == null || gcCrdSys2 == null)
					return false;

				if (gcCrdSys1.ID == gcCrdSys2.ID)
					return true;

				object oCrdSys1 = GetMOCrdSysFromGCCrdSys(gcCrdSys1);
				object oCrdSys2 = GetMOCrdSysFromGCCrdSys(gcCrdSys2);

				return HorizontalDatumsAreSame(oCrdSys1, oCrdSys2);
			}
			catch
			{
				return true;
			}
		}
		/// <summary>
		/// Anything that is not projected is read as geographic; an object of neither kind throws
		/// inside the try and the method returns true.
		/// </summary>
		public static bool HorizontalDatumsAreSame(object oCrdSys1, object oCrdSys2)
		{
			try
			{
				if (oCrdSys1 == null || oCrdSys2 == null)
					return false;

				DatumConstants dc1;
				if (oCrdSys1 is ProjCoordSys)
					dc1 = ((oCrdSys1 as ProjCoordSys).GeoCoordSys.Datum).Type;
				else
					dc1 = ((oCrdSys1 as GeoCoordSys).Datum).Type;

				DatumConstants dc2;
				if (oCrdSys2 is ProjCoordSys)
					dc2 = ((oCrdSys2 as ProjCoordSys).GeoCoordSys.Datum).Type;
				else
					dc2 = ((oCrdSys2 as GeoCoordSys).Datum).Type;

				return (dc1 == dc2);
			}
			catch
			{
				return true;
			}
		}
		/// <summary>
		/// Splits on both '[' and ']' and converts the second piece. For example, "abc [12]" splits
		/// into "abc ", "12" and "", giving 12. A string without brackets has a single piece and
		/// gives -1, as does a non-numeric piece.
		/// </summary>
		public static int ParseIntBetweenBrackets(string szString )
		{
			try
			{
				string[] strArr = szString.Split("[]".ToCharArray());
				if (strArr.GetUpperBound(0) > 0)
				{
					return Convert.ToInt32(strArr[1]);
				}

				return -1;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Builds a new Datum whose type is the number in brackets in the vertical system's
		/// HorizontalDatum text; zero, negative or unparsable values give null.
		/// </summary>
		public static Datum GetMOVerticalReferenceDatumFromGCCrdSys(IGCCoordinateSystem gcCrdSys)
		{
			try
			{
				if (gcCrdSys == null)
					return null;

				int datNum = ParseIntBetweenBrackets(gcCrdSys.VerticalCoordinateSystem.HorizontalDatum);
				if (datNum > 0)
				{
					Datum newDatum = new DatumClass();
					newDatum.Type = (DatumConstants)datNum;
					return newDatum;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}
		//converts a GC geo transform to a MO GeoTransformation

		public static GeoTransformation GetMOGeoTransformFromGCGeoTransform(IGCGeoTransform gcGeoTransform)
		{
			try
			{
				if (gcGeoTransform == null)
					return null;

				GeoTransformation moGeoTransform = new GeoTransformationClass();

				if (gcGeoTransform.Type == 0)
				{
					moGeoTransform.Type = (GeographicTransformationConstants)(Convert.ToInt32(gcGeoTransform.Stage1Transform));
					moGeoTransform.Direction = (DirectionConstants)gcGeoTransform.Stage1Direction;
				}

				else if (gcGeoTransform.Type == 1)
				{
					moGeoTransform.Type = (GeographicTransformationConstants)(Convert.ToInt32(gcGeoTransform.Stage1Transform));
					moGeoTransform.Direction = (DirectionConstants)gcGeoTransform.Stage1Direction;

					moGeoTransform.SecondType = (GeographicTransformationConstants)(Convert.ToInt32(gcGeoTransform.Stage2Transform));
					moGeoTransform.SecondDirection = (DirectionConstants)gcGeoTransform.Stage2Direction;
				}

				//custom transform
				else if (gcGeoTransform.Type == 2)
				{
					moGeoTransform.Method = (MethodConstants)(Convert.ToInt32(gcGeoTransform.CustomMethod));

					if (moGeoTransform.Method == METHOD_SEVEN_PARAMETER
						|| moGeoTransform.Method == METHOD_COORDINATE_FRAME
						|| moGeoTransform.Method == METHOD_POSITION_VECTOR)
					{
						moGeoTransform.SetParameter(PARAM_X_TRANSLATION,
							Convert.ToDouble(gcGeoTransform.DeltaX));
						moGeoTransform.SetParameter(PARAM_Y_TRANSLATION,
							Convert.ToDouble(gcGeoTransform.DeltaY));
						moGeoTransform.SetParameter(PARAM_Z_TRANSLATION,
							Convert.ToDouble(gcGeoTransform.DeltaZ));
						moGeoTransform.SetParameter(PARAM_X_ROTATION,
							Convert.ToDouble(gcGeoTransform.RotationX));
						moGeoTransform.SetParameter(PARAM_Y_ROTATION,
							Convert.ToDouble(gcGeoTransform.RotationY));
						moGeoTransform.SetParameter(PARAM_Z_ROTATION,
							Convert.ToDouble(gcGeoTransform.RotationZ));
						moGeoTransform.SetParameter(PARAM_SCALE_DIFFERENCE,
							Convert.ToDouble(gcGeoTransform.DeltaScale));
					}
					else if (moGeoTransform.Method == METHOD_GEOCENTRIC_TRANSLATION
						|| moGeoTransform.Method == METHOD_MOLODENSKY
						|| moGeoTransform.Method == METHOD_MOLODENSKY_ABRIDGED)
					{
						moGeoTransform.SetParameter(PARAM_X_TRANSLATION,
							Convert.ToDouble(gcGeoTransform.DeltaX));
						moGeoTransform.SetParameter(PARAM_Y_TRANSLATION,
							Convert.ToDouble(gcGeoTransform.DeltaY));
						moGeoTransform.SetParameter(PARAM_Z_TRANSLATION,
							Convert.ToDouble(gcGeoTransform.DeltaZ));
					}
				}
				return moGeoTransform;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Overwrites strFile with a description of the forward datum transformation only: its
		/// method name, plus the three translations when the method is geocentric translation.
		/// </summary>
		public void dumpGeoXfrmInfo(string strFile)
		{
			System.IO.StreamWriter stw = new System.IO.StreamWriter(strFile);

			if(m_moGeoXfrm == null)
			{
				stw.WriteLine("No GeoTransformer defined");
			}
			else
			{
				stw.WriteLine(m_moGeoXfrm.Method.ToString());
				if (m_moGeoXfrm.Method == METHOD_GEOCENTRIC_TRANSLATION)
				{
					double xOffsetField = m_moGeoXfrm.GetParameter(PARAM_X_TRANSLATION);
					double yOffsetField = m_moGeoXfrm.GetParameter(PARAM_Y_TRANSLATION);
					double zOffsetField = m_moGeoXfrm.GetParameter(PARAM_Z_TRANSLATION);

					stw.WriteLine("delta X is " + xOffsetField);
					stw.WriteLine("delta Y is " + yOffsetField);
					stw.WriteLine("delta Z is " + zOffsetField);
				}
			}
			stw.Close();
		}
	}
}
