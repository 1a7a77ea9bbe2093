/*
 * Result type for an allocate call; it adds nothing to the check result it inherits, and both
 * constructors only pass values up.
 */
namespace Valdano.Licensing.Base.Results
{
    public class TcLicensingAllocateResult : TcLicensingCheckResult
    {
        public TcLicensingAllocateResult()
        {
        }

        public TcLicensingAllocateResult(bool status, string errorMessage, uint errorCode) 
            : base(status, errorMessage, errorCode)
        {
        }
    }
}
