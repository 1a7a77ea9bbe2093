/*
 * Check and allocate as option values, numbered from one rather than zero.
 */
namespace Valdano.Licensing.LicenseCheck
{
    public enum TeLicenseCheckOption
    {
        Check = 1,
        Allocate = 2
    }
}
