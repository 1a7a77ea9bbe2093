namespace Flux.API;

/// <summary>
/// Exception thrown by the API, carrying an error code.
/// </summary>
public class APIException : Exception
{
	#region Construction

	internal APIException(EResult code) : base(GetMessage(code))
	{
		Code = code;
	}

	internal APIException(EResult code, Exception e) : base(GetMessage(code), e)
	{
		Code = code;
	}

	#endregion

	#region Class methods

	private static string GetMessage(EResult code) => code.ToString();

	/// <inheritdoc/>
	public override string ToString() => $"Flux API Exception: {Code}\n{StackTrace}";

	#endregion

	#region Properties

	/// <summary>
	/// API error code.
	/// </summary>
	public EResult Code { get; }

	/// <summary>
	/// File related to the error, if any.
	/// </summary>
	public string? File { get; internal set; }

	#endregion
}
