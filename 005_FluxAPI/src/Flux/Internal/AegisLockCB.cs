using Locking.API;

namespace Flux.Internal;

/// <summary>
/// Registers the SDK's serial with the lock: the serial, user and e-mail are handed to the lock
/// session opened on the data folder's lock file.
/// </summary>
class AegisLockCB
{
	#region Construction

	public AegisLockCB(Product product, ILockSrc src)
	{
		mProduct = product;
		mSrc = src;
	}

	#endregion

	#region Properties

	public string? Serial { get; set; }

	public string? UserName { get; set; }

	public string? Email { get; set; }

	#endregion

	#region Methods

	/// <summary>
	/// Stores the serial; force replaces any stored licence. Lock refusals throw LockException.
	/// </summary>
	public bool Register(bool force)
	{
		if (string.IsNullOrWhiteSpace(Serial))
			throw new LockException("Missing serial");

		return mSrc.Register(mProduct, Serial, UserName, Email);
	}

	/// <summary>
	/// Lets the user enter the serial in the lock's own registration form.
	/// </summary>
	public bool RegisterWithAegisUI() => mSrc.RegisterWithUI(mProduct);

	#endregion

	#region Fields

	private readonly Product mProduct;
	private readonly ILockSrc mSrc;

	#endregion
}
