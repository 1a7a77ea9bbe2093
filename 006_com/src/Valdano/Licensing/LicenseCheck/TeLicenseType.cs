/*
 * License kinds, with None at zero as the default value.
 */
namespace Valdano.Licensing.LicenseCheck
{
    public enum TeLicenseType
    {
        None = 0,
        Productive = 1,
        Demo = 2,
        Global = 3
    }
}
