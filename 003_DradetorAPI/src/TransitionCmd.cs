/*
 * Adapts a TArgs transition to ICmd, forwarding identity, captions, applicability and execution to
 * the wrapped arguments.
 */
namespace Dradetor.API;

class TransitionCmd : ICmd
{
	public TransitionCmd (TArgs args) => mTArgs = args;

	public ECommand ID => (ECommand)mTArgs.TId;

	public string Name => mTArgs.FName;

	public string Description => mTArgs.TId.XLTip ();

	public bool CanExec (object? args = null) => mTArgs.CanApply ();

	public virtual bool Exec (object? args = null) => mTArgs.Apply ();

	private TArgs mTArgs;
}
