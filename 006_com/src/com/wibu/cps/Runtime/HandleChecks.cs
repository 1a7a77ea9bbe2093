/*
 * True only when both reader calls return true, stopping after the first false.
 */
namespace com.wibu.cps.Runtime
{
    public static class HandleChecks
    {
        public static bool IsHandleValid(IFieldReader licenseHandle, uint uiLicenseText)
        {
            return licenseHandle.LR4SJB6ePHGw2r87BtPMJn(uiLicenseText) && licenseHandle.TzTm_iQBjAUs4ByfPFKv(uiLicenseText);
        }
    }
}
