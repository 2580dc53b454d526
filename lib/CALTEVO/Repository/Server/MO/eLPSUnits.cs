/*
 * Numbers three length units, US feet, international feet and meters, from zero.
 */
namespace CALTEVO.Repository.Server.MO
{
    public enum eLPSUnits : int
    {
        FT = 0,
        INTL_FT = 1,
        METERS = 2,
    }
}
