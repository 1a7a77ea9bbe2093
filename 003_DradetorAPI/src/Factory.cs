namespace Dradetor.API;

/// <summary>Entry points for licensing, login and settings</summary>
public class Factory
{
	/// <summary>License validity</summary>
	public static bool LicenseOK => Lic.Valid;

	/// <summary>Current user or null if not logged in</summary>
	public static User? User => User.Wrap (sLoggedIn ? DB.User : null);

	/// <summary>Login entry point</summary>
	/// <param name="username">Null if API Client is a plugin</param>
	/// <param name="password"></param>
	/// <returns>True if successful</returns>
	public static bool Login (string? username = null,
								string password = "")
	{
		// Init runs on every call, before the try block, so an exception from it reaches the
		// caller instead of returning false.
		PX.Init (false, false, false);
		try
		{
			// Borrows the CAD add-in's name when the application identity is not yet known.
			if (BA.AppID ==  EApp.Unknown && !CAD.Addin.AppName.IsBlank())
				BA.AppName = CAD.Addin.AppName;
			// With no username, SDK clients log in as the default user; other hosts count as
			// logged in when the database already has a user name, without a new login.
			if (username.IsBlank ())
			{
				if (BA.IsSDK)
					username = User.DefaultLoginName;
				else
					return sLoggedIn = !DB.UserName.IsBlank ();
			}

			return sLoggedIn = DB.Login (username!, password);
		}
		catch
		{ }
		// Any exception during login counts as a failed login.
		return sLoggedIn = false;
	}

	/// <summary>Log out, if any user was logged in</summary>
	public static void Logout ()
	{
		DB.Logout ();
		sLoggedIn = false;
	}

	/// <summary>Runs the API settings dialog.</summary>
	public static void RunSettingsDlg ()
	{
		FX.Init();
		Lib.SetRootWindow ();
		PX.RunDialog (new FactoryDlg ());
	}

	static bool sLoggedIn;
}
