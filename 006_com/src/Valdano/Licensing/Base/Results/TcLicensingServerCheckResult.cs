namespace Valdano.Licensing.Base.Results;

/// <summary>Struct that returns information about the status of the given license
/// servers.</summary>
public class TcLicensingServerCheckResult : TcBaseResult
{
    /// <summary>True, if the given server is a license server and availible, false
    /// otherwise.</summary>
    public bool ServerAvailable { get; internal set; } = false;

    /// <summary>NetAddress of the given license server.</summary>
    public string ServerName { get; internal set; }
}
