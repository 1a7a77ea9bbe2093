/*
 * Passes a handle only if three reader calls all return true, checked left to right and stopping
 * at the first false.
 */
namespace com.wibu.cps.Runtime
{
    public static class CounterValidation
    {
        public static bool IsValidWithCounter(IFieldReader licenseHandle, uint uiLicenseText)
        {
            return licenseHandle.LR4SJB6ePHGw2r87BtPMJn(uiLicenseText) && licenseHandle.ve(uiLicenseText, 4, 1UL, 1UL, false) && licenseHandle.TzTm_iQBjAUs4ByfPFKv(uiLicenseText);
        }
    }
}
