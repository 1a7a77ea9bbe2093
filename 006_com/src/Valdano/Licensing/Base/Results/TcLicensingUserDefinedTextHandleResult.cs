/*
 * Licensing check result for user-defined text handling; status, message and error code go
 * straight to the base constructor.
 */
namespace Valdano.Licensing.Base.Results
{
	public class TcLicensingUserDefinedTextHandleResult : TcLicensingCheckResult
	{
		public TcLicensingUserDefinedTextHandleResult(bool status, string errorMessage, uint errorCode)
			: base(status, errorMessage, errorCode)
		{
		}
	}
}
