/*
 * Result of a release call; it carries only the inherited status, error message and error code,
 * and has no parameterless constructor.
 */
namespace Valdano.Licensing.Base.Results
{
    public class TcLicensingReleaseResult : TcBaseResult
    {
        public TcLicensingReleaseResult(bool status, string errorMessage, uint errorCode) : base(status, errorMessage, errorCode)
        {
        }
    }
}
