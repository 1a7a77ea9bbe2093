namespace Dradetor.API;

using PRU = Dradetor.User;

/// <summary>Wrapper over a user</summary>
public class User : IEquatable<User>
{
	private readonly Dradetor.User Q;

	/// <summary>Creates a user</summary>
	/// <param name="loginName">Must be unique</param>
	/// <param name="password"></param>
	/// <param name="role">Superadmin, admin, programmer, operator or viewer</param>
	/// <param name="fullName">Anything but usually the logged in user's legal name</param>
	public User (string loginName, string password, ERole role, string fullName)
		: this (Construct (loginName, password, role, fullName))
	{ }

	/// <summary>Finds the user</summary>
	/// <param name="loginName">Ignores case</param>
	/// <returns>May be null if not found</returns>
	public static User? Find (string loginName) => Wrap (PRU.Get (loginName));

	/// <summary>Adds a new user</summary>
	/// <param name="user"></param>
	/// <returns></returns>
	/// <exception cref="APIException"></exception>
	public static User Add (User user)
	{
		// Login names must be unique; Construct lowercases the login, and the stored user is
		// looked up and returned after adding.
		if (PRU.Get (user.Login) is not null)
			throw new APIException ((Str)EStr.UserAlreadyExists );
		if (! PRU.Add (user.Q))
			throw new APIException ((Str)EStr.CantCreateUser );
		return Find (user.Login)!;
	}

	/// <summary>Save all changes to users from <see cref="All"/></summary>
	/// <exception cref="APIException"></exception>
	public static void SaveAll ()
	{
		try
		{
			PRU.SaveAll ();
		}
		catch
		{
			throw new APIException ((Str)EStr.CantSaveUsers );
		}
	}

	/// <summary>Sets password on a user. Admins can force without old password.</summary>
	/// <param name="oldPassword">Ignored if user is admin</param>
	/// <param name="newPassword"></param>
	/// <returns>True if successful</returns>
	public bool SetPassword (string oldPassword, string newPassword)
			=> Q.SetPassword (oldPassword, newPassword);

	/// <summary>Check a password without logging in.</summary>
	/// <param name="password"></param>
	/// <returns>True if password matches</returns>
	public bool CheckPassword (string password) => Q.CheckPassword (password);

	/// <summary>Is the user in a role</summary>
	/// <param name="role">Admin, etc</param>
	/// <returns></returns>
	public bool IsInRole (ERole role) => Q.IsInRole (role);

	/// <summary>Equality implementation</summary>
	public bool Equals (User? other) => other is not null &&
											 other.Login.EqualsIC (Login);

	/// <summary>Base implementation</summary>
	/// <returns>Hash code value.</returns>
	public override int GetHashCode () => Login.GetHashCode ();

	/// <summary>Base implementation</summary>
	public override bool Equals (object? obj) => Equals (obj as User);

	/// <summary>Comma separated representation: login, role, full name, email, factory, active</summary>
	public override string ToString () =>
		$"{Login},{Role},{FullName},{Email},{Factory},{Active}";

	/// <summary>The row ID of the user - irrelevant for users</summary>
	public Id ID => Q.ID;
	/// <summary>The login name</summary>
	public string Login => Q.Login;
	/// <summary><see cref="Dradetor.ERole"/> of this user</summary>
	public ERole Role { get => Q.Roles; set => Q.Roles = value; }
	/// <summary>The full name of the user</summary>
	public string FullName { get => Q.FullName; set => Q.FullName = value; }
	/// <summary>
	/// Passes straight through to the wrapped user.
	/// </summary>
	public string Email { get => Q.Email; set => Q.Email = value; }
	/// <summary>
	/// Read-only through this wrapper.
	/// </summary>
	public string Factory => Q.Factory;
	/// <summary>Whether this user is allowed to login</summary>
	public bool Active => Q.Active;

	/// <summary>Get all users.</summary>
	public static IEnumerable<User> All => PRU.All.Select (Wrap).NonNull ();

	/// <summary>Get the default user name without needing a login</summary>
	public static string DefaultLoginName => PRU.DefaultLoginName;

	private User (Dradetor.User user) => Q = user;

	/// <summary>
	/// Logins are lowercased with the current culture, so lookups depend on that culture's casing
	/// rules.
	/// </summary>
	static Dradetor.User Construct (string loginName, string password, ERole role,
								string fullName) =>
		new ()
		{
			Login = loginName.ToLower (),
			Password = password, Roles = role, FullName = fullName
		};

	/// <summary>
	/// Returns null for a null user, which Factory.User relies on when nobody is logged in.
	/// </summary>
	internal static User? Wrap (Dradetor.User? user) => user is null ? null :
												 new (user);
}
