/*
 * Holds GCNoDateTime, the 1900-01-01 value used to mean that no date is set.
 */
using System;
using System.Data.SqlClient;
namespace CALTEVO.Repository.Shared
{
    public class GCDefinitions
    {
        public static DateTime GCNoDateTime = new DateTime(1900, 01, 01);

        public GCDefinitions()
        {
        }
    }
}
