/*
 * Sets up a cut shop and tests laser tooling against it. LaserShop points FLUXSDK_DATA at a new
 * folder, writes a machine options.ini, adds the material S235 and imports a laser database XML
 * with a 2 mm and a 3 mm page. CutTests gets a new shop for each test, then checks which page a
 * config picks, page options, saved machine settings, settings profiles, and the tooled cuts,
 * condition changes, corners and status of a 100 x 50 plate with a 10 x 10 hole.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

/// <summary>
/// A data folder(FLUXSDK_DATA) with one laser machine whose Vulcan laser database is imported, and
/// the material S235 the database has a page for.
/// </summary>
sealed class LaserShop
{
	/// <summary>
	/// Field initializers run before the constructor body, so FLUXSDK_DATA already points at this
	/// folder when the machine folder is made.
	/// </summary>
	public readonly string Data = DataFolder.New();
	/// <summary>
	/// Eight random hex digits, so that machines made by different shops never share an id.
	/// </summary>
	public readonly string Id = "L" + Guid.NewGuid().ToString("N")[..8];
	public readonly CutMachine Machine;

	public LaserShop()
	{
		Directory.CreateDirectory($"{Data}/Machine/{Id}");
		// The Pierces line sets the order in which AvailablePierces lists the pierce types
		// (Normal, then Quick).
		File.WriteAllText($"{Data}/Machine/{Id}/options.ini", "[Data]\nType=Cut\nName=Laser 3015\nStrokeX=3000\nStrokeY=1500\nPierces=Normal,Quick\n");
		var m = Material.New();
		m.Name = "S235";
		Material.Add(m);
		var xml = Path.Combine(Data, "vulcan.xml");
		// The 2 mm page has two conditions, Std at 50 and Slow at 20, and the 3 mm page has only
		// Std.
		File.WriteAllText(xml, """
			<LaserDB>
			  <Page Name="S235 2mm" Material="S235" Thickness="2"><Condition Name="Std" Speed="50"/><Condition Name="Slow" Speed="20"/></Page>
			  <Page Name="S235 3mm" Material="S235" Thickness="3"><Condition Name="Std" Speed="30"/></Page>
			</LaserDB>
			""");
		Machine = CutMachine.Get(Id);
		Machine.ImportVulcanLaserDB(xml);
	}

	/// <summary>
	/// Asks for a 2 mm thickness, so the config picks the "S235 2mm" page.
	/// </summary>
	public CutConfig Config(EFilm film = EFilm.None) => new("S235", 2, Machine, film, ETreatment.None);

	/// <summary>A part file of a 100 x 50 plate with a 10 x 10 hole: 340 mm of closed outlines.</summary>
	public string Plate(string material = "S235")
	{
		// Each call uses a new temporary folder, so repeated plates never overwrite each other.
		var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "plate.fx");
		// With $$, single braces stay literal JSON and only {{material}} is filled in. The outer
		// outline is 2 × (100 + 50) = 300 mm and the hole is 4 × 10 = 40 mm, 340 mm in all.
		File.WriteAllText(file, $$"""
			{"info":{"name":"plate","material":"{{material}}","thickness":2},"dwg":[
			 {"type":"pline","closed":true,"segs":[[0,0,100,0,0],[100,0,100,50,0],[100,50,0,50,0],[0,50,0,0,0]]},
			 {"type":"pline","closed":true,"segs":[[10,10,20,10,0],[20,10,20,20,0],[20,20,10,20,0],[10,20,10,10,0]]}]}
			""");
		return file;
	}

	/// <summary>The plate's cutting, as a nest job tools it on adding.</summary>
	public CutTech Tooled(CutConfig config)
	{
		// The part is tooled when it is added to the job, and its CutTech is returned. The second
		// element of the tuple is ignored.
		var(np, _) = new NestJob("tooling", config).AddPart(Plate(), 1, 1, 0, NestPart.ERotationConstraint.Free, NestJob.EAddNestPart.CheckForDuplicates);
		return np.Part.CutTech;
	}
}

[Collection("Flux engine")]
public class CutTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets its own folder and machine.
	/// </summary>
	readonly LaserShop Shop = new();

	[Fact]
	public void ImportedLaserDatabaseGivesTheConfigItsPage()
	{
		var db = Shop.Machine.LaserDB;
		Assert.Equal(["S235 2mm", "S235 3mm"], db.Pages.Select(a => a.Name));
		Assert.Equal([EPierce.Normal, EPierce.Quick], db.AvailablePierces);

		var cfg = Shop.Config();
		Assert.Equal("S235 2mm", cfg.LaserPage.Name);
		Assert.Equal(50, cfg.LaserPage.StdCondition.Speed);
		// Starting from Std at speed 50, the next slower condition is Slow at 20.
		Assert.Equal("Slow", cfg.LaserPage.GetSlowerCC(cfg.LaserPage.StdCondition).Name);
		Assert.False(cfg.IsResourceMissing(false));

		// No page has a film: such a config lacks its one resource.
		var filmed = Shop.Config(EFilm.OneSide);
		// None of the imported pages has a film, so no page matches and the id is -1.
		Assert.Null(filmed.LaserPage);
		Assert.True(filmed.IsResourceMissing(false));
		Assert.Equal(-1, filmed.MissingLaserPageId);
	}

	[Fact]
	public void PageWithOtherOptionsIsAPageOfItsOwn()
	{
		var db = Shop.Machine.LaserDB;
		var page = db.Pages.First();
		var filmed = page.WithOptions(3, db, "S235 2mm film", Material.Find("S235"), 2, ETreatment.None, EFilm.OneSide, EGasTypes.N2,
			ELaserProcessTypes.Standard, 5, "L1", ELaserProcessOptions.None);
		filmed.Settings.WirejointWidth = 0.7f;

		Assert.Equal(0, page.Settings.WirejointWidth);
		var cfg = Shop.Config(EFilm.OneSide);
		Assert.Equal((filmed, EGasTypes.N2), (cfg.LaserPage, cfg.LaserPage.Gas));
		// The filmed page keeps the conditions of the page it was built from.
		Assert.Equal(page.Conds, cfg.LaserPage.Conds);
		Assert.Equal(0.7f, cfg.LaserPage.Settings.WirejointWidth);
	}

	[Fact]
	public void SavedMachineSettingsAreReadAgain()
	{
		Shop.Machine.SettingsCAM.WirejointWidth = 0.4f;
		Shop.Machine.SettingsCAM.Laser.Pierce = EPierce.Quick;
		Shop.Machine.SettingsCAM.ShearedSheetMargins = new Margin2(1, 2, 3, 4);
		// The values only survive Machine.Reload and a new CutMachine.Get because they were saved.
		Shop.Machine.SaveSettings();

		Machine.Reload(Shop.Id);
		var cam = CutMachine.Get(Shop.Id).SettingsCAM;
		Assert.Equal(0.4f, cam.WirejointWidth);
		Assert.Equal(EPierce.Quick, cam.Laser.Pierce);
		// Margin2 takes its values in the order left, bottom, right, top, so Right is 3.
		Assert.Equal(3, cam.ShearedSheetMargins.Right);
	}

	[Fact]
	public void SettingsProfileSetsTypedValuesUntilReset()
	{
		Directory.CreateDirectory(Path.Combine(Shop.Data, "Profiles"));
		// Keys are a settings class and a property, joined by a dot. The pierce is given by its
		// enum name.
		File.WriteAllText(Path.Combine(Shop.Data, "Profiles", "thin.json"),
			"""{"LaserCAMSettings.AppLength": 2.5, "LaserCAMSettings.InnerCCW": true, "CutCAMSettings.MaxMicrojoints": 3, "LaserCAMSettings.Pierce": "Gentle"}""");
		// Profiles are listed by file name, without the .json extension.
		Assert.Equal(["thin"], CutConfig.GetSettingsProfiles());

		var cfg = Shop.Config();
		cfg.LoadSettingsProfile("thin");
		var copy = cfg.Clone();
		Assert.Equal(("thin", 2.5f, true, (short)3, EPierce.Gentle), (cfg.SettingsProfileName, cfg.StdAppLength, cfg.SettingsLaserCAM.InnerCCW, cfg.Settings.MaxMicrojoints, cfg.GetPierceType()));
		cfg.ResetSettingsProfile();
		Assert.Equal((null, 0f, false), (cfg.SettingsProfileName, cfg.StdAppLength, cfg.SettingsLaserCAM.InnerCCW));
		Assert.Equal(2.5f, copy.StdAppLength);
	}

	[Fact]
	public void FlatGetsOneTraceCutPerClosedOutline()
	{
		var cfg = Shop.Config();
		cfg.SettingsLaserCAM.AppLength = 4;
		// The second rule is disabled, so only the {PartName} marking is made.
		cfg.SettingsLaserCAM.MarkingRules = [new TextMarkRule { TextExp = "{PartName}", HAlignment = EHorizontalAlignment.Left }, new TextMarkRule { TextExp = "{Order}", Disabled = true }];
		var tech = Shop.Tooled(cfg);

		var cuts = tech.AllSteps.OfType<PlineCut>().ToList();
		Assert.Equal([300, 40], cuts.Select(a => a.CutLength));
		Assert.Equal(340, tech.CutLength);
		// One hit per closed outline. The marking is not counted.
		Assert.Equal(2, tech.HitCount);
		Assert.All(cuts, a => Assert.Equal("Std", a.CutCondition.Name));
		// The approach is 4 mm long, from outside the plate and from inside the hole.
		Assert.All(cuts, a => Assert.Equal(4, a.AppPline.Length, 6));
		// The outer cut starts left of x = 0, outside the plate. The hole's cut starts between x =
		// 10 and x = 20, inside the hole.
		Assert.True(cuts[0].Start.X < 0);
		Assert.InRange(cuts[1].Start.X, 10, 20);
		// One marking for the rule in force, at the plate's left edge; markings are no hits.
		var mark = Assert.Single(tech.AllSteps.OfType<LaserText>());
		Assert.True(mark.IsMarking);
		Assert.Equal(0, mark.Start.X);
		Assert.Equal(["{PartName}"], cfg.SettingsLaserCAM.LaserMarkingExpressions);
		// 340 mm at the page's 50 mm/s.
		Assert.Equal(6.8, tech.ProcessingTime, 6);
	}

	[Fact]
	public void ConditionChangesAndCornersCountTheApproachSegments()
	{
		var cfg = Shop.Config();
		cfg.SettingsLaserCAM.AppLength = 4;
		var cut = Shop.Tooled(cfg).AllSteps.OfType<PlineCut>().First();
		Assert.Equal(1, cut.AppSegmentCount);

		// Public lie 3 is trace lie 2: the change holds from there on; inside the approach the cut's own condition.
		cut.AddCCChange(new PlineCut.CCChange { Lie = 3, CCId = 2 });
		Assert.Equal(3, cut.CCChanges.Single().Lie);
		Assert.Equal(1, cut.GetCCAt(0.5));
		Assert.Equal(1, cut.GetCCAt(2.5));
		Assert.Equal(2, cut.GetCCAt(3.5));
		// Uses the same public lie 3 that was added, so the cut goes back to its own condition 1
		// at 3.5.
		cut.RemoveCCChanges(3);
		Assert.Equal(1, cut.GetCCAt(3.5));

		cut.OverrideCornerTreatment(new PlineCut.CornerData(2, ECornerTreatment.Looping));
		var corner = cut.Corners.Single();
		Assert.Equal("Node:2 Treatment:Looping Param:0", corner.ToString());
		Assert.Equal(2, corner.TraceNode);
		// Returns true because an override existed at node 2. After that, node 2 reports no
		// override.
		Assert.True(cut.RemoveCornerTreatmentOverride(2));
		Assert.False(cut.IsCornerTreatmentOverriden(2));
	}

	[Fact]
	public void StatusShowsOutlinesLeftWithoutCuts()
	{
		var tech = Shop.Tooled(Shop.Config());
		// The first entity is the outer outline, written first in Plate, so its cut is 300 mm
		// long.
		var outline = (E2Pline)tech.Part.Dwg.Entities.First();
		Assert.Equal(ECutStatus.OK, tech.Status);

		Assert.Equal(300, tech.Scrap(outline).CutLength);
		Assert.True(tech.IsScrapped(outline));
		tech.Unscrap(outline);
		Assert.False(tech.IsScrapped(outline));

		tech.DropAllTooling();
		Assert.Equal(ECutStatus.UntooledPlines, tech.Status);
		// Tooling again after DropAllTooling brings the status back to OK and the layout back to
		// the full 340 mm.
		Assert.Equal(EResult.NoError, tech.DoCutTooling(0));
		Assert.Equal(ECutStatus.OK, tech.Part.CutTech.Status);
		Assert.Equal(340, tech.Part.CutTech.CreateSingletonLayout().CutLength);
	}
}
