/*
 * Translates vertical coordinate system descriptions between the GC model and LPS datum and unit
 * strings, and locates vertical coordinate system XML files under a common folder. GC2LPS and
 * LPS2GC map in opposite directions using the same fixed datum strings. GetLeicaVCSFile searches a
 * custom folder by spheroid, system name and unit. refineGCGeneratedLPSGeoidDatum rewrites the
 * region tag in a NAVD 88 datum string from the location of an elevation's upper left corner.
 */
using System;

using CALTEVO.Repository.API;
using ESRI.MapObjects2.Core;


namespace CALTEVO.Repository.Server.MO
{
    public class VertCSConverter
    {
        private UnitsConverter m_unitsConverter;

        public VertCSConverter()
        {
            m_unitsConverter = new UnitsConverter();
        }

        /// <summary>
        /// The unit string is set for every input before the type check. An orthometric system
        /// whose name matches none of the three geoids returns true with an empty datum, while any
        /// other type returns false.
        /// </summary>
        public bool GC2LPS(IGCVerticalCoordinateSystem iGCVCS, out string strLPSDatum, out string strLPSUnit)
        {
            strLPSDatum = "";
            strLPSUnit = m_unitsConverter.GC2LPS(iGCVCS.Units);
            if (iGCVCS.Type == GCVerticalCoordinateSystemType.Ellipsoidal)
            {
                strLPSDatum = "WGS 84";
            }
            else if (iGCVCS.Type == GCVerticalCoordinateSystemType.Orthometric)
            {
                if (iGCVCS.Name.Contains("Geoid99"))
                {
                    strLPSDatum = "NAVD 88 (CONTUS) (GEOID99)";
                }
                else if (iGCVCS.Name.Contains("Geoid03"))
                {
                    strLPSDatum = "NAVD 88 (CONTUS) (GEOID03)";
                }
                else if (iGCVCS.Name.Contains("EGM96"))
                {
                    strLPSDatum = "World Wide 15-Minute Geoid Height (EGM96)";
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Builds a relative path with backslashes and then prefixes strCommonFolder, converting
        /// the separators to the platform's separator. For example, "feet" with "NAVD 88 (CONTUS)
        /// (GEOID99)" yields NAVD88 - Geoid99 (Feet).xml.
        /// </summary>
        public void LPS2GC(string strLPSDatum, string strLPSUnit, string strCommonFolder, out string strXmlFile)
        {
            strXmlFile = "\\Coordinate Systems\\Vertical\\Unspecified.xml";
            eLPSUnits eUnits = eLPSUnits.METERS;
            if (strLPSUnit == "feet")
            {
                eUnits = eLPSUnits.FT;
            }
            else if (strLPSUnit == "international_feet")
            {
                eUnits = eLPSUnits.INTL_FT;
            }
            else if (strLPSUnit == "us_survey_feet")
            {
                // US survey feet share the FT files with plain feet.
                eUnits = eLPSUnits.FT;
            }
            else if (strLPSUnit == "meters")
            {
                eUnits = eLPSUnits.METERS;
            }
            else
            {
                strXmlFile = strCommonFolder + strXmlFile.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                return;
            }

            // The geoid datums match on a substring, so region variants such as Alaska or Hawaii
            // from refineGCGeneratedLPSGeoidDatum still resolve here. WGS 84 and EGM96 must match
            // exactly.
            if (strLPSDatum.Contains("(GEOID99)"))
            {
                switch (eUnits)
                {
                    case eLPSUnits.FT:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\NAVD88\\NAVD88 - Geoid99 (Feet).xml";
                        break;
                    case eLPSUnits.INTL_FT:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\NAVD88\\NAVD88 - Geoid99 (Intl Feet).xml";
                        break;
                    case eLPSUnits.METERS:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\NAVD88\\NAVD88 - Geoid99 (Meters).xml";
                        break;
                }
            }
            else if (strLPSDatum.Contains("(GEOID03)"))
            {
                switch (eUnits)
                {
                    case eLPSUnits.FT:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\NAVD88\\NAVD88 - Geoid03 (Feet).xml";
                        break;
                    case eLPSUnits.INTL_FT:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\NAVD88\\NAVD88 - Geoid03 (Intl Feet).xml";
                        break;
                    case eLPSUnits.METERS:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\NAVD88\\NAVD88 - Geoid03 (Meters).xml";
                        break;
                }
            }
            else if (strLPSDatum == "WGS 84")
            {
                switch (eUnits)
                {
                    case eLPSUnits.FT:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Ellipsoid\\Ellipsoid (Feet).xml";
                        break;
                    case eLPSUnits.INTL_FT:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Ellipsoid\\Ellipsoid (Intl Feet).xml";
                        break;
                    case eLPSUnits.METERS:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Ellipsoid\\Ellipsoid (Meters).xml";
                        break;
                }
            }
            else if (strLPSDatum == "World Wide 15-Minute Geoid Height (EGM96)")
            {
                // EGM96 has only a meters file. Other units keep the Unspecified path.
                switch (eUnits)
                {
                    case eLPSUnits.METERS:
                        strXmlFile = "\\Coordinate Systems\\Vertical\\Orthometric\\EGM96\\EGM96.xml";
                        break;
                }
            }


            strXmlFile = strCommonFolder + strXmlFile.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        public static string GetLeicaVCSFile(string strCommonFolder, string strSpheroid, string strVCS, string strUnits)
        {
            string strPath = strCommonFolder;
            strPath += @"\Coordinate Systems\Vertical\Custom\Leica\";
            // A '/' in these names would create an extra directory level, so it is replaced by '$'
            // before the names are used as folder names.
            strSpheroid = strSpheroid.Replace('/', '$');
            strPath += strSpheroid;
            strVCS = strVCS.Replace('/', '$');
            strPath += "\\" + strVCS;
            strPath = strPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);

            if (strUnits == "cm")
            {
                strUnits = "centimeter";
            }
            else if (strUnits == "us_survey_feet")
            {
                strUnits = "feet";
            }
            // Matches files ending in the unit in parentheses, such as "(feet).xml".
            // Directory.GetFiles throws if the folder does not exist.
            string[] strFiles = System.IO.Directory.GetFiles(strPath, "*(" + strUnits + ").xml");
            // Zero matches or several ambiguous matches both return an empty string.
            if (strFiles.Length == 1)
            {
                return strFiles[0];
            }
            return "";
        }

        /// <summary>
        /// Takes the corner at XMin/YMax of the elevation's points in its layer's coordinate system
        /// and transforms it to WGS 84 geographic coordinates.
        /// </summary>
        public static void refineGCGeneratedLPSGeoidDatum(ref string strDatum, IGCEntity iElev, IGCProject prj)
        {
            IGCCoordinateSystem iGCCS = prj.Layers.FindByID(iElev.LayerID).CoordinateSystem;

            // transform the upper left corner of the elevation to WGS 84 geographic
            ESRI.MapObjects2.Core.GeoCoordSys moGeoCS = new ESRI.MapObjects2.Core.GeoCoordSysClass();
            moGeoCS.Type = ESRI.MapObjects2.Core.GeographicCoordSysConstants.moGeoCS_WGS1984;
            object moElevCS = GCTransformer.GetMOCrdSysFromGCCrdSys(iGCCS);

            ESRI.MapObjects2.Core.Points moPts = new ESRI.MapObjects2.Core.PointsClass();
            ESRI.MapObjects2.Core.Point moPt = new ESRI.MapObjects2.Core.PointClass();
            moPt.X = iElev.Graphic.Points.XMin;
            moPt.Y = iElev.Graphic.Points.YMax;
            moPts.Add(moPt);

            ESRI.MapObjects2.Core.Points moGeoPts = (ESRI.MapObjects2.Core.Points)moGeoCS.Transform(moElevCS, moPts, null, null);
            double dLat = ((ESRI.MapObjects2.Core.IMoPoint)moGeoPts.Item(0)).Y;
            double dLon = ((ESRI.MapObjects2.Core.IMoPoint)moGeoPts.Item(0)).X;
            // Longitudes are moved into 0..360 so the regions can use plain ranges. For example,
            // -155 becomes 205.
            if (dLon < 0.0)
            {
                dLon += 360.0;
            }

            // continental US
            if (dLon >= 230.0 && dLon <= 300.0 && dLat >= 24.0 && dLat <= 58.0)
            {
                return;
            }
            // Alaska
            if (dLon >= 172.0 && dLon <= 234.0 && dLat >= 49.0 && dLat <= 72.0)
            {
                strDatum = strDatum.Replace("CONTUS", "Alaska");
                return;
            }
            // Hawaii
            if (dLon >= 199.0 && dLon <= 206.0 && dLat >= 18.0 && dLat <= 24.0)
            {
                strDatum = strDatum.Replace("CONTUS", "Hawaii");
                return;
            }
            // Puerto Rico
            if (dLon >= 291.0 && dLon <= 296.0 && dLat >= 15.0 && dLat <= 21.0)
            {
                strDatum = strDatum.Replace("CONTUS", "Puerto Rico");
                return;
            }
            // Outside every listed region the datum is cleared to an empty string.
            strDatum = "";
        }
    }
}
