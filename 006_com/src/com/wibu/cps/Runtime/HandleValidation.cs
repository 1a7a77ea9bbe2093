/*
 * Same two-call test as HandleChecks.IsHandleValid: true only if both reader calls return true,
 * checked left to right.
 */
namespace com.wibu.cps.Runtime
{
    public static class HandleValidation
    {
        public static bool IsHandleValid(IFieldReader licenseHandle, uint uiLicenseText)
        {
            return licenseHandle.LR4SJB6ePHGw2r87BtPMJn(uiLicenseText) && licenseHandle.TzTm_iQBjAUs4ByfPFKv(uiLicenseText);
        }
    }
}
