/*
 * Translates unit names from two sources into one shared set of lowercase unit names, using two
 * fixed lookup tables filled in the constructor.
 */
using System.Collections;

using CALTEVO.Repository.API;

namespace CALTEVO.Repository.Server.MO
{
    public class UnitsConverter
    {
        private Hashtable htGC2LPSUnits;
        private Hashtable htMO2LPSUnits;

        public UnitsConverter()
        {
            htGC2LPSUnits = new Hashtable();
            htGC2LPSUnits.Add("Foot_US", "feet");
            htGC2LPSUnits.Add("Foot_Intl", "international_feet");
            htGC2LPSUnits.Add("Meter", "meters");
            htGC2LPSUnits.Add("Degree", "degrees");

            htMO2LPSUnits = new Hashtable();
            htMO2LPSUnits.Add("Foot_US", "feet");
            // Only this key differs from the first table, which uses Foot_Intl for international
            // feet.
            htMO2LPSUnits.Add("Foot", "international_feet");
            htMO2LPSUnits.Add("Meter", "meters");
            htMO2LPSUnits.Add("Degree", "degrees");
        }

        public string GC2LPS(string strGCUnit)
        {
            // A missing key, including one cased differently, yields null rather than an
            // exception.
            return (string)htGC2LPSUnits[strGCUnit];
        }

        public string MO2LPS(string strMOUnit)
        {
            return (string)htMO2LPSUnits[strMOUnit];
        }
    }
}
