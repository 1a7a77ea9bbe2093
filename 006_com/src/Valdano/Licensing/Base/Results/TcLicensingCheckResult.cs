using System;

namespace Valdano.Licensing.Base.Results;

/// <inheritdoc />
public class TcLicensingCheckResult : TcChallengeResponseBaseResult
{
    /// <summary>The default constructor</summary>
    public TcLicensingCheckResult()
    {
    }

    /// <summary>The constructor to build an error result</summary>
    /// <param name="status">If an error occurred, <c>false</c> otherwise true.</param>
    /// <param name="errorMessage">The error message that describes the error in detail.</param>
    /// <param name="errorCode">The error code that describes the error in a number.</param>
    public TcLicensingCheckResult(bool status, string errorMessage, uint errorCode) : base(
        status,
        errorMessage,
        errorCode)
    {
    }

    /// <summary>The handle of the request. With this ID the server can revert the
    /// request process.</summary>
    public uint HandleId { get; internal set; } = 0U;

    /// <summary>The remaining time, if it is a TC or a teaser license. If ti is an
    /// unlimited time license, it is always 3 hours.</summary>
    public TimeSpan RemainingTime { get; internal set; } = TimeSpan.Zero;

    /// <summary>The current unit counter of the license.</summary>
    public uint UnitCounter { get; internal set; }

    /// <summary>Amount of possible licenses on the license server with the given
    /// feature id.</summary>
    public uint TotalLicenses { get; internal set; }

    /// <summary>If the license server supports free floating licenses, this variable
    /// holds the number of the already commited licenses. If it is a time licence,
    /// this variable is set to 1.</summary>
    public uint FreeLicenses { get; set; }

    /// <summary>Number of already given licenses (aquired licenses) with this feature
    /// id.</summary>
    public uint AllocatedLicenses { get; internal set; }

    /// <summary>All error codes and messages. Only if the demo mode was started:
    /// ErrorMessages[0] should be the error code and the error message for the
    /// license server (if one is in the network) and ErrorMessages[1] should be the
    /// error code and the error message for the local CmDongle.</summary>
    public System.Collections.Generic.List<TcLicensingServerCheckResult> ErrorMessages { get; internal set; } = null;

    /// <summary>The license type of the featureId within this license, item. It is one
    /// of the enumeration TeLicenseType.</summary>
    public Valdano.Licensing.LicenseCheck.TeLicenseType LicenseType { get; internal set; }

    /// <summary>Error message, when the demo mode was activated and an error occurred
    /// on the license server.</summary>
    public string ErrorMessageDemo { get; set; } = null;

    /// <summary>Error code, when the demo mode was activated and an error occurred on
    /// the license server.</summary>
    public uint ErrorCodeDemo { get; set; } = 0U;

    /// <summary>Error message, when the emergency mode was activated and an error
    /// occurred on the license server.</summary>
    public string ErrorMessageEmergency { get; set; } = null;

    /// <summary>Error code, when the emergency mode was activated and an error occurred
    /// on the license server.</summary>
    public uint ErrorCodeEmergency { get; set; } = 0U;

    /// <summary>In case of a container bound license connection the CmContainerSerial
    /// has to be filled with the serial number of the said container.</summary>
    public string CmContainerSerial { get; set; } = null;
}
