namespace Dradetor.API;

/// <summary>Wrapper over Net.Status</summary>
public class Status
{
	/// <summary>
	/// Works out the status kind and state from the error first, then runs the main constructor.
	/// </summary>
	internal Status (S state, E errorCode) : this (Classify (state, errorCode))
	{ }
	Status ((St st, S state, E err) q) : this (q.st, q.state, q.err)
	{ }
	internal Status (St st, S state, E errorCode) =>
		Q = new Dradetor.Net.Status (st, state, errorCode);

	/// <summary>Status value, equivalent to Priority</summary>
	public EStatus Value => Q.Value;
	/// <summary>State value</summary>
	public EState State => Q.State;
	/// <summary>Error value</summary>
	public ErrorCode Error => Q.Error;
	/// <summary>True is state is any of UQ, MQ, or Working</summary>
	public bool IsPending => Q.State.IsUQueue () ||
									 Q.State.IsMQueue () || Q.State.IsWorking ();
	/// <summary>True if the state is OK</summary>
	public bool IsOK => Q.State.IsOK ();
	/// <summary>State or Error >= MaxOk</summary>
	public bool IsError => Q.State.IsError ();
	/// <summary>Description (translated) of the <see cref="State"/></summary>
	public string Description => Q.State.XL ();
	/// <summary>Description (translated) of the <see cref="Error"/></summary>
	public string ErrorDesc => Q.Error.XL ();
	/// <summary>Set to (K.Unknown, E.Unknown)</summary>
	public void Reset () => Q.Reset ();
	/// <summary>String conversion</summary>
	/// <returns>A string readable by a human</returns>
	public string ToS () => Q.ToS ();
	/// <summary>String conversion</summary>
	/// <returns>A string readable by a human</returns>
	public override string ToString () => Q.ToString ();

	/// <summary>Static constructor</summary>
	/// <param name="error">Must be 0 or >= E.MinError. Will set corresponding state</param>
	/// <param name="warning">Instruction about how to interpret the error</param>
	/// <returns></returns>
	public static Status New (ErrorCode error, bool warning = false)
	{
		// The warning argument is not passed on, so New always builds a non-warning status.
		var ret = Classify (S.Unknown, (E)error, false);
		return new (ret.st, ret.state, ret.err);
	}

	/// <summary>
	/// Rules: an unknown state is derived from the error, becoming CutError or OK; any other error
	/// throws. An OK state gives Success, otherwise Warning. For warnings, an error state becomes
	/// OK with kind Error.
	/// </summary>
	static (St st, S state, E err) Classify (S state, E err, bool warning = false)
	{
		var kind = St.Unknown;
		if (state == S.Unknown)
		{
			if (err.IsCutError ())
				state = S.CutError;
			else if (err.IsOK ())
				state = S.OK;
			else
				throw new APIException ((Str)EStr.BadErrorNumber);
		}
		// kind starts as Unknown, so this branch always runs.
		if (kind == St.Unknown)
			kind = state.IsOK () ? St.Success : St.Warning;
		if (warning && state.IsError ())
		{
			state = S.OK;
			kind = St.Error;
		}
		return (kind, state, err);
	}

	Dradetor.Net.Status Q;
}
