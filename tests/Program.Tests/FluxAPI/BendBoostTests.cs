/*
 * Drives BendBoost over part files: auto-computing bends and tools, writing NC, report, FX and OUT
 * outputs, reading back and translating the check messages a saved part keeps, refusing an
 * unlicensed batch run, applying jupidu corrections and writing the KB40 loading json. Each test
 * starts its own data folder and checks what was written.
 */
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Flux.API;
using Xunit;
using static Flux.API.BendBoost;

namespace Program.Tests.FluxAPI;

[Collection ("Flux engine")]
public class BendBoostTests
{
	/// <summary>Where the KB40 json puts the loading head on the part: its x and y offset from the part's origin.</summary>
	static (double, double) HeadOffset (JsonNode json)
	{
		// The offsets are read from the first rotation interval's first positioned loading device
		// component.
		var pos = json["nextWorkplacePartPickupInfo"]!["partPickupInfoForValidPartRotationIntervals"]![0]!["positionedLoadingDeviceComponents"]![0]!;
		return ((double) pos["xOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent"]!, (double) pos["yOffsetPartOriginToOriginOfRotatedLoadingDeviceComponent"]!);
	}

	[Fact]
	public void AutoComputeRemakesTheBendsAndForcedOutputsCarryThem ()
	{
		var data = BendShop.Start ();
		// A brake without tools: the remade bends stay untooled.
		File.WriteAllText (Path.Combine (data, "Machine", BendShop.Brake, "tools.ini"), "");
		var bb = new BendBoost { GeometryFile = BendShop.MakePartFile (data), Workplace = BendShop.Brake, Material = "Alu" };
		// Material overrides the part's own, and the two bends are remade at 90° and 120°; with no
		// punch or die, each bend gets a PunchMissing and a DieMissing message, four in all.
		Assert.True (bb.DoAutoCompute ());
		Assert.Equal ("Alu", bb.Part.Info.MatlName);
		Assert.Equal ([90.0, 120.0], bb.Part.BendTech.Ops.Select (a => a.IntAngle));
		Assert.Equal ([FBoost.E.PunchMissing, FBoost.E.DieMissing, FBoost.E.PunchMissing, FBoost.E.DieMissing], bb.Messages.Select (a => a.E));

		var outDir = Directory.CreateDirectory (Path.Combine (data, "out")).FullName;
		// With true as the second argument, outputs are written even though the bends carry
		// messages; they come in the order NC, report, FX, OUT.
		bb.GenerateOutputs (false, true, outDir);
		Assert.Equal ([EOutputKind.NC, EOutputKind.Report, EOutputKind.FX, EOutputKind.OUT], bb.Outputs.Select (a => a.FileType));
		var nc = XDocument.Load (bb.Outputs[0].FilePath);
		Assert.Equal (["90", "-120"], nc.Descendants ().Where (a => a.Name.LocalName == "BendAngle").Select (a => (string) a.Attribute ("value")));
		Assert.Contains ("<td>120</td><td>3</td><td>200</td>", File.ReadAllText (bb.Outputs[1].FilePath));
		// The OUT file starts with the bound of the 300 by 200 flat, 2 thick.
		Assert.StartsWith ("BOUND 0 0 0 300 200 2", File.ReadAllText (bb.Outputs[3].FilePath));

		// The saved part keeps its check codes; they translate to their text in every language.
		var msgs = GetMessagesFromFX (bb.Outputs[2].FilePath);
		Assert.Equal (bb.Messages.Select (a => a.E), msgs.Select (a => a.E));
		// msgs[1] is the first bend's DieMissing, and its English text is the code's own name.
		var tm = TranslateMessage (msgs[1]);
		Assert.Equal ((int) FBoost.E.DieMissing, tm.ErrorID);
		Assert.Equal ("DieMissing", tm.Msg["EN"]);
	}

	[Fact]
	public void AutoComputeToolsEachBendFromTheBrakesTools ()
	{
		// The bracket before any bend solution.
		var part = Flux.Part.Load (BendShop.MakePartFile (BendShop.Start ()));
		part.BendTech = null;
		part.SaveFX (part.Info.FileName, ESaveFX.Default);
		var bb = new BendBoost { GeometryFile = part.Info.FileName, Workplace = BendShop.Brake };
		Assert.True (bb.DoAutoCompute ());
		// With the brake's tools in place, no message is raised.
		Assert.Empty (bb.Messages);
		// The 2 mm sheet takes the 88° punch and the die for 1.5 to 3 mm.
		Assert.All (bb.Part.BendTech.Ops, a => Assert.Equal (("P88", "V16"), (a.UsedPunch.Name, a.UsedDie.Name)));
	}

	[Fact]
	public void UpdatedSolutionWithoutErrorsWritesItsOutputsUnforced ()
	{
		var data = BendShop.Start ();
		using var stm = File.OpenRead (BendShop.MakePartFile (data));
		// A part read from a stream has no file name: the geometry file names the outputs.
		var bb = new BendBoost (stm) { GeometryFile = "Bracket.fx" };
		// The stored solution updates without messages, so the outputs are written with false as
		// the second argument, and the NC names the P88 punch.
		Assert.True (bb.UpdateBendSolution ());
		Assert.Empty (bb.Messages);
		bb.GenerateOutputs (false, false, data);
		var nc = XDocument.Load (bb.Outputs.First (a => a.FileType == EOutputKind.NC).FilePath);
		Assert.Contains (nc.Descendants (), a => a.Name.LocalName == "ToolName" && (string) a.Attribute ("value") == "P88");
	}

	[Fact]
	public void BatchTSOIsRefusedWithoutItsPermit ()
	{
		var data = BendShop.Start ();
		var bb = new BendBoost ();
		// Without the permit the batch returns false and leaves exactly one NoLicense message.
		Assert.False (bb.BatchTSO (false, [BendShop.MakePartFile (data)], data));
		Assert.Equal (FBoost.E.NoLicense, Assert.Single (bb.Messages).E);
	}

	[Fact]
	public void JupiduCorrectionsGoIntoTheNewPartFile ()
	{
		var data = BendShop.Start ();
		var file = BendShop.MakePartFile (data);
		var jupidu = Path.Combine (data, "Bracket.jupidu");
		var newfile = Path.Combine (data, "Bracket-corrected.fx");
		var bb = new BendBoost ();
		// Before the jupidu file exists, the call fails with one FileMissing message; once it is
		// written, the new part keeps the file's text under Info.Dict["Jupidu"] and still has 2
		// bends.
		Assert.False (bb.DoApplyJupiduCorrections (false, file, jupidu, newfile));
		Assert.Equal (FBoost.E.FileMissing, Assert.Single (bb.Messages).E);

		File.WriteAllText (jupidu, "bend 1 +0.5");
		Assert.True (bb.DoApplyJupiduCorrections (false, file, jupidu, newfile));
		var part = Part.Load (newfile);
		Assert.Equal ("bend 1 +0.5", part.Info.Dict["Jupidu"]);
		Assert.Equal (2, part.BendTech.BendCount);
	}

	[Fact]
	public void FoldWorkplaceCentresTheFlatAndWritesItsOutputs ()
	{
		var data = BendShop.Start ();
		var fold = Directory.CreateDirectory (Path.Combine (data, "Machine", "Fold1")).FullName;
		// With an options.ini of Type=Fold in its own machine folder, Fold1 acts as a folding
		// workplace whose saved FX carries a FoldTech.
		File.WriteAllText (Path.Combine (fold, "options.ini"), "[Data]\nType=Fold\nPost=lua\n");
		var bb = new BendBoost { GeometryFile = PartTests.WriteFX (), Workplace = "Fold1" };
		Assert.True (bb.DoAutoCompute ());
		bb.GenerateOutputs (false, false, data);
		Assert.Equal ([EOutputKind.NC, EOutputKind.Report, EOutputKind.FX, EOutputKind.OUT], bb.Outputs.Select (a => a.FileType));
		// The outputs go into the folder passed to GenerateOutputs.
		Assert.Equal (data, Path.GetDirectoryName (bb.Outputs[0].FilePath));
		Assert.NotNull (Part.Load (bb.Outputs[2].FilePath).FoldTech);

		// One stack picks the 120 x 80 flat up at its centre.
		Assert.Equal ((60.0, 40.0), HeadOffset (JsonNode.Parse (KB40Writer.GetJson (bb.Part.FoldTech))!));
	}

	[Fact]
	public void KB40JsonPlacesTheHeadOnThePart ()
	{
		var part = new Flux.Part ();
		part.Dwg = Flux.Drawing2.Rectangle (0, 0, 300, 200, part);
		var ft = new Flux.FoldTech { Owner = part };
		ft.QPallet.Config.HeadOutline = Flux.Pline.Polygon (new (-50, -20), new (50, -20), new (50, 20), new (-50, 20));
		ft.QPallet.Config.UpperVacuumOutline = Flux.Pline.Polygon (new (-40, -10), new (40, -10), new (40, 10), new (-40, 10));
		// The flat is 300 by 200, the head outline 100 by 40 about its origin and the vacuum 80 by
		// 20, and the one upper stack puts the head at (150, 100).
		ft.Centering.KB40Stacks.Add (new Flux.KB40Memo { Flags = Flux.KB40Pallet.Data.EFlags.Upper, PartOutline = part.Dwg.OuterPline, HeadPos = new (150, 100) });
		part.FoldTech = ft;

		// The engine part is wrapped in the API's Part before KB40Writer reads its FoldTech.
		var json = JsonNode.Parse (KB40Writer.GetJson (new Part (part).FoldTech))!;
		Assert.Equal ((150.0, 100.0), HeadOffset (json));
		var contour = json["nextWorkplaceLoadingDeviceComponents"]![0]!["shape"]!["regions"]![0]!["outerContour"]!["segments"]!.AsArray ();
		Assert.Equal (4, contour.Count);
		// The head outline's four corners give four segments, one ending at (50, 20).
		Assert.Contains (contour, a => (double) a!["x"]! == 50 && (double) a["y"]! == 20);
		// The segments run the outline's own way round, each ending at its own end point.
		Assert.Equal ([(50.0, -20.0), (50.0, 20.0), (-50.0, 20.0), (-50.0, -20.0)], contour.Select (a => ((double) a!["x"]!, (double) a["y"]!)));
	}
}
