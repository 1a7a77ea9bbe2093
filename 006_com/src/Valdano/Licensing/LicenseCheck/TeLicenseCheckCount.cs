/*
 * Names the two license operations, check and allocate, numbered from zero.
 */
namespace Valdano.Licensing.LicenseCheck
{
    public enum TeLicenseCheckCount
    {
        Check = 0,
        Allocate = 1
    }
}
