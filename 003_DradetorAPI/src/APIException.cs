namespace Dradetor.API;

/// <summary>Dradetor API specific exception derived from <see cref="Exception"/></summary>
public class APIException : Exception
{
	/// <summary>Creates an instance.</summary>
	/// <param name="message">Exception message.</param>
	public APIException (string message) : base (message)
	{ }
	/// <summary>Creates an instance.</summary>
	/// <param name="message">Exception message.</param>
	/// <param name="inner">Inner exception.</param>
	public APIException (string message, Exception inner) :
		base (message, inner)
	{ }

	/// <summary>
	/// Translates the string id into the message text.
	/// </summary>
	internal APIException (Str msg) : base (XLator.XL(msg))
	{ }
	/// <summary>
	/// Keeps the original exception as the inner exception.
	/// </summary>
	internal APIException (DradetorException ex) : base (ex.Message, ex)
	{ }
}
