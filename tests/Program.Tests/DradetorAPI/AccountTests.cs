/*
 * Exercises the account side of the planning core as an SDK client sees it: login, users,
 * customers, per-application config folders, add-in settings and the database schema. All tests
 * share one data folder, so names come from Store.New with a random suffix and no test relies on
 * another's records.
 */
using System.Reflection;
using Dradetor.API;
using Dradetor.API.CAD;
using Xunit;

namespace Program.Tests.DradetorAPI;

/// <summary>
/// The Dradetor collection gives its classes one Store, whose constructor sets the data folder and
/// the SDK flag before any test runs, and xUnit runs the collection's tests one at a time.
/// </summary>
[Collection ("Dradetor")]
public class AccountTests
{
	[Fact]
	public void SdkClientLogsInAsDefaultUserBehindARefusedLicence ()
	{
		// Even with the licence refused, Login with no arguments takes the default user, while a
		// wrong password leaves nobody logged in.
		Assert.False (Factory.LicenseOK);
		Assert.True (Factory.Login ());
		Assert.Equal (User.DefaultLoginName, Factory.User!.Login);
		Factory.Logout ();
		Assert.Null (Factory.User);
		Assert.False (Factory.Login (User.DefaultLoginName, "wrong"));
		Assert.Null (Factory.User);
	}

	[Fact]
	public void UsersAreAddedFoundCheckedAndUnique ()
	{
		var login = Store.New ("Op");
		var user = User.Add (new User (login, "pw1", ERole.Operator, "Olga Op"));
		// Logins are stored lower-cased and Find ignores case, so adding the same login again,
		// even with another role, throws.
		Assert.Equal (login.ToLower (), user.Login);
		Assert.Equal (user, User.Find (login.ToUpper ()));
		Assert.True (user.CheckPassword ("pw1"));
		Assert.True (user.IsInRole (ERole.Operator));
		Assert.False (user.IsInRole (ERole.Admin));
		Assert.Throws<APIException> (() => User.Add (new User (login, "x", ERole.Planner, "Other")));

		Factory.Logout ();
		// SetPassword needs the current password: the wrong one leaves pw1 in place, and the new
		// one is what Login accepts next.
		Assert.False (user.SetPassword ("bad", "pw2"));
		Assert.True (user.SetPassword ("pw1", "pw2"));
		Assert.True (Factory.Login (login, "pw2"));
		Assert.Equal (login.ToLower (), Factory.User!.Login);

		user.FullName = "Olga Operator";
		User.SaveAll ();
		Assert.Contains (User.All, x => x.FullName == "Olga Operator");
		Factory.Logout ();
	}

	[Fact]
	public void CustomersAreAddedAndNotDeletedWhileInUse ()
	{
		var name = Store.New ("Acme");
		var cust = Customer.Add (new Customer (name) { Email = "a@b.c" });
		// Customer names match regardless of case, so the part below naming the upper-cased
		// customer still counts as a use that blocks deletion.
		Assert.Equal ("a@b.c", Customer.Find (name.ToLower ())!.Email);
		Assert.Throws<APIException> (() => Customer.Add (new Customer (name)));

		var job = new Job (Store.New ("Ref"));
		job.AddPart (new Part (Store.New ("Bracket"), "bracket.dxf")).Customer = name.ToUpper ();
		job.Save ();
		Assert.Throws<APIException> (() => Customer.Delete (cust));

		var other = Customer.Add (new Customer (Store.New ("Gone")));
		other.Phone = "123";
		Customer.SaveAll ();
		Customer.Delete (other);
		Assert.DoesNotContain (other, Customer.All);
		Assert.Throws<APIException> (() => Customer.Delete (other));
	}

	[Fact]
	public void ConfigSyncsLocallyAndRemovesOnlyInsideRoaming ()
	{
		var cfg = Config.Get (Store.New ("App"));
		Assert.StartsWith (Environment.GetEnvironmentVariable ("PRAXIS_SIAMDIR")!, cfg.Roaming);
		Assert.True (Directory.Exists (cfg.Local));
		// Sync(true) reports true the first time and false when repeated at once; a file written
		// into Roaming makes Sync() report true again.
		Assert.True (cfg.Sync (true));
		Assert.False (cfg.Sync (true));
		var file = Path.Combine (cfg.Roaming, "a.txt");
		File.WriteAllText (file, "x");
		Assert.True (cfg.Sync ());
		// Remove refuses the Roaming folder itself and paths under Local, deletes a file inside
		// Roaming, and reports false once that file is gone.
		Assert.False (cfg.Remove (cfg.Roaming));
		Assert.False (cfg.Remove (Path.Combine (cfg.Local, "a.txt")));
		Assert.True (cfg.Remove (file));
		Assert.False (File.Exists (file));
		Assert.False (cfg.Remove (file));
	}

	class CadAddin : Addin
	{
		public CadAddin (string name) => AppName = name;
	}

	[Fact]
	public void AddinSettingsAreSavedToSettingsIniAndReadBack ()
	{
		var name = Store.New ("Cad");
		var settings = new CadAddin (name).Settings;
		var map = settings.MaterialMap;
		map ["Steel S235"] = "CRS";
		// Each changed section is assigned back through its setter before Save writes Settings.ini
		// in the add-in's roaming folder.
		settings.MaterialMap = map;
		settings.CustomFields = new () { ["Customer"] = "Client:Acme" };
		var misc = settings.MiscSettings;
		misc.ThicknessFudge = 0.25;
		misc.DoAppendConfigName = true;
		settings.MiscSettings = misc;
		settings.Save ();

		Assert.True (File.Exists (Path.Combine (settings.RoamingDir, "Settings.ini")));
		var back = new CadAddin (name).Settings;
		Assert.Equal ("CRS", back.MaterialMap ["Steel S235"]);
		Assert.Equal ("Client:Acme", back.CustomFields ["Customer"]);
		Assert.Equal (0.25, back.MiscSettings.ThicknessFudge);
		Assert.True (back.MiscSettings.DoAppendConfigName);
		Assert.Equal ("_", back.MiscSettings.ConfigSeparator);

		// A section cleared before any read is saved empty, and the others are kept.
		var next = new CadAddin (name).Settings;
		next.CustomFields = null;
		next.Save ();
		var again = new CadAddin (name).Settings;
		Assert.Equal ("CRS", again.MaterialMap ["Steel S235"]);
		Assert.Empty (again.CustomFields);
	}

	[Fact]
	public void DatabaseHasTheSchemaOfThisBuild ()
	{
		// Lib.Init runs this check after InitLibs, whose signature names WPF's Window.
		typeof (Lib).GetMethod ("ValidateSchema", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke (null, null);
		// After validation, the schema recorded in the database equals the one this build expects.
		Assert.Equal (Lib.CurrentSchema, Lib.DatabaseSchema);
	}
}
