/*
 * Exercises the planning core's material store and machine catalogue through the Dradetor API. The
 * tests run in the "Dradetor" collection, so they share the one data folder that Store sets up.
 * Every name is made unique with Store.New, so entries left by earlier runs or other tests cannot
 * collide with these.
 */
using Dradetor.API;
using Xunit;

namespace Program.Tests.DradetorAPI;

[Collection ("Dradetor")]
public class VaultTests
{
	[Fact]
	public void MaterialsKeepAltNamesRawMaterialsAndSheets ()
	{
		var name = Store.New ("CRS");
		var alt = Store.New ("Cold");
		// The test expects the blank entry and the upper-cased copy of alt to be dropped, leaving
		// a single alternative name.
		var mat = new Material (name) { AltNames = [alt, " ", alt.ToUpper ()] };
		Material.Add (mat);
		Assert.Equal (name, Material.Find (alt)!.Name);
		Assert.Single (Material.Find (name)!.AltNames);
		// A new material may not take a name already used as another material's alternative name.
		Assert.Throws<APIException> (() => Material.Add (new Material (alt)));

		var other = new Material (Store.New ("Alu"));
		Material.Add (other);
		// alt already belongs to mat, so giving it to other throws and leaves other's list empty.
		Assert.Throws<APIException> (() => other.AltNames = [alt]);
		// Nexus looks materials up this way; one without alternative names must not break it.
		Assert.Empty (other.AltNames);
		Assert.DoesNotContain (Material.All, x => x.AltNames.Contains ("none"));

		var rm = mat.AddRawMaterial (Store.New ("CRS2-"), 2f, [Store.New ("HR2-")]);
		Assert.Equal (name, RawMaterial.Find (rm.AltNames.First ())!.Material);
		Assert.Contains (rm.Name, mat.RawMaterials.Select (x => x.Name));
		Assert.Throws<APIException> (() => mat.AddRawMaterial (rm.Name, 3f));
		Assert.Throws<APIException> (() => other.DeleteRawMaterial (rm));
		rm.Film = EFilm.OneSide;
		Material.SaveAll ();
		Assert.Equal (EFilm.OneSide, RawMaterial.Find (rm.Name)!.Film);

		Material.PXMatlMapping ();
		// The mapping is keyed by material name and holds (raw material, thickness) pairs; rm was
		// added at 2.
		Assert.Contains (Tuple.Create (rm.Name, 2f), Material.DradetorMaterialMapping [name]);

		Assert.True (Sheet.AddOne (new Sheet (rm, 3000, 1500, 5) { Grain = EGrain.Vertical }));
		var sheet = Assert.Single (Sheet.All, s => s.RM == rm.Name);
		Assert.Equal ((name, 3000f, 5, EGrain.Vertical), (sheet.Material, sheet.Width, sheet.Qty, sheet.Grain));

		var laser = Catalogue.Install (9101, ETech.Laser, EProcess.Cutting);
		// The expected page name is the material name followed by the thickness; an unknown raw
		// material gives an empty string.
		Assert.Equal ([$"{name} 2"], rm.GetCompatibleLTTs (laser.ID));
		Assert.Equal ($"{name} 2", Util.GetLTTPageName (laser.ID, rm.Name));
		Assert.Equal ("", Util.GetLTTPageName (laser.ID, "no such material"));

		Assert.True (Sheet.Remove (sheet));
		Assert.True (mat.DeleteRawMaterial (rm));
		Assert.Null (RawMaterial.Find (rm.Name));
		Material.Delete (other);
		Assert.Null (Material.Find (other.Name));
	}

	[Fact]
	public void MachinesAreInstalledListedCheckedAndUninstalled ()
	{
		// The licence refuses every model, so the catalogue lists nothing and machines are built
		// from reflected entries instead.
		Assert.Empty (MCEntry.GetAll ());
		var entry = Catalogue.Entry (9201, "Laser 9201", ETech.Laser, EProcess.Cutting);
		var laser = MCEntry.InstallMachine (entry);
		// Installing the same entry a second time returns the machine already installed.
		Assert.Equal (laser, MCEntry.InstallMachine (entry));
		var brake = Catalogue.Install (9202, ETech.Bend, EProcess.Bending);
		Assert.IsType<CutMachine> (laser);
		Assert.IsType<BendMachine> (brake);
		Assert.Contains (laser, Machine.All);
		Assert.Contains (brake, Machine.Available);
		Assert.Equal ((ETech.Laser, EProcess.Cutting), (Machine.Get (9201).Tech, Machine.Get (9201).Process));
		Assert.Null (BendMachine.Get (9201));
		Assert.False (MCAM.IsReady);

		var part = new Part (Store.New ("Plate"), "plate.dxf");
		Assert.True (Repo.AddParts ([part]));
		var status = part.GetToolingStatus (laser, null);
		Assert.False (status.IsFeasible ());
		// A new laser has no cutting condition for the part, so planning reports MissingCondition.
		Assert.Equal (ErrorCode.MissingCondition, status.Error);
		Assert.True (status.IsError);

		// A machine that is not an NC machine stays installed when an NC machine goes.
		var saw = new Dradetor.Machine { ID = 9203, Name = "Saw 9203" };
		Dradetor.Machine.Add (saw);
		Assert.True (MCEntry.UninstallMachine (brake));
		Assert.Null (Machine.Get (9202));
		Assert.NotNull (Machine.Get (9203));
		Dradetor.Machine.Remove (saw);
		// The brake was already uninstalled, so a second removal throws.
		Assert.Throws<APIException> (() => MCEntry.UninstallMachine (brake));
	}
}
