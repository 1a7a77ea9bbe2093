/*
 * Generates NC output from one saved two-bend part through Flux.Hub.GenerateNC, choosing the post
 * by its name string. The tests check what each post gives back: program text, an XML document,
 * zip or part-file bytes, a file written beside the part, 0, or null for an unknown name. Each
 * test reloads the part from a fresh data folder through BendShop, so edits one test makes do not
 * reach another. Sharing the "Flux engine" collection keeps these tests from running in parallel
 * with other tests that set the same process-wide hooks and environment variables.
 */
using System.IO.Compression;
using System.Xml.Linq;
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection ("Flux engine")]
public class NCTests
{
	/// <summary>
	/// Start must run first: MakePartFile needs the data folder and the installed brake that Start
	/// sets up.
	/// </summary>
	static Flux.Part LoadBracket () => Part.Load (BendShop.MakePartFile (BendShop.Start ())).Q;

	[Fact]
	public void CybelecProgramHoldsTheBendsAndAnnotateCRefusesWithoutTheConverter ()
	{
		var part = LoadBracket ();
		// Testing is cleared in finally, so a failing call cannot leave it set for later tests in
		// the collection.
		Flux.BA.Testing = true;
		string text;
		try { text = (string) Flux.Hub.GenerateNC (part, "Cybelec"); }
		finally { Flux.BA.Testing = false; }
		Assert.Contains ("{  Thickness[  1]=}  2;", text);
		Assert.Contains ("{      Angle[  2]=}  120;", text);
		Assert.Contains ("{ BendLength[  1]=}  300;", text);
		Assert.Contains ("{      BG1.Y[  2]=}  150;", text);
		Assert.Contains ("{        Die[  1]=} 'V16';", text);

		// Outside testing the .cxf goes through annotate-c, which finds no converter here.
		Assert.Equal (0, Flux.Hub.GenerateNC (part, "cybelec"));
		// The failure is checked three ways: the 0 return, an error entry in the output log, and
		// no .cxf beside the code file.
		Assert.Contains ((EOut.Error, "#3006 #3007"), Flux.FX.OutLog);
		Assert.False (File.Exists (Path.ChangeExtension (part.Info.CodeFileName, ".cxf")));
	}

	[Fact]
	public void DLDProgramHoldsTheBendsAndTheMachineTemplate ()
	{
		var part = LoadBracket ();
		var xml = XDocument.Parse ((string) Flux.Hub.GenerateNC (part, "TrumpfDLD"));
		var angles = xml.Descendants ().Where (a => a.Name.LocalName == "BendAngle").Select (a => (string) a.Attribute ("value"));
		// The mountain bend, which has a negative Angle in BendShop, is written with a negative
		// sign.
		Assert.Equal (["90", "-120"], angles);
		Assert.Contains (xml.Descendants (), a => a.Name.LocalName == "PunchLengthTolerance");
		Assert.Contains (xml.Descendants (), a => a.Name.LocalName == "BendLength" && (string) a.Attribute ("value") == "300");

		// With Y1 near Y2 the synchro gauge's third finger is written relative, as its offset from Y2.
		part.BendTech.Machine.BGSystem = "T9Axis";
		// These edits change the shared machine object, so the finally below reloads the brake to
		// undo them for later tests.
		part.BendTech.Machine.BGY1NearY2 = true;
		// The Y positions are 300, 320 and 350, so the third finger is expected at 350 − 320 = 30.
		part.BendTech.Ops[0].BGData = [new () { Position = new (0, 300, 0) }, new () { Position = new (0, 320, 0) }, new () { Position = new (0, 350, 0) }];
		// Without the V2 laser system the front and back lasers are written at their own positions.
		var op = part.BendTech.Ops[0];
		op.Method = "LCBIdentify";
		op.ACB = new () { System = "Laser", Measurements = 1, PrepStrategy = 1 };
		// The front and back positions at index 5 differ by 10, and W2 minus W1 must keep that
		// gap.
		op.ACB.Positions [(5, true)] = 10;
		op.ACB.Positions [(5, false)] = 20;
		try { xml = XDocument.Parse ((string) Flux.Hub.GenerateNC (part, "TrumpfDLD")); }
		finally { Flux.Machine.Reload (BendShop.Brake); }
		var y3 = xml.Descendants ().First (a => a.Name.LocalName == "AxisName" && (string) a.Attribute ("value") == "Y3").Parent!;
		Assert.Equal (("Relative", "30"), ((string) y3.Elements ().First (a => a.Name.LocalName == "Positioning").Attribute ("value"), (string) y3.Elements ().First (a => a.Name.LocalName == "LinearAxisPosition").Attribute ("value")));
		// Each OEM parameter's value is read from the element just after its name element.
		var oem = xml.Descendants ().Where (a => a.Name.LocalName == "OEMParameterName").ToDictionary (a => (string) a.Attribute ("value"), a => (double) a.ElementsAfterSelf ().First ().Attribute ("value"));
		Assert.Equal (10, oem ["PreBnd_PosW2"] - oem ["PreBnd_PosW1"]);
	}

	[Fact]
	public void BNCXArchiveHoldsThePartsMetadata ()
	{
		var part = LoadBracket ();
		// The archive comes back as a byte array and is opened in memory, with no file involved.
		var zip = new ZipArchive (new MemoryStream ((byte[]) Flux.Hub.GenerateNC (part, "bncx")));
		var meta = XDocument.Load (zip.GetEntry ("Bend/MetaData.xml")!.Open ()).Root!;
		Assert.Equal ("2", (string) meta.Element ("Part")!.Element ("Bends")!.Attribute ("Count"));
		Assert.Equal ("2", (string) meta.Element ("Part")!.Element ("Material")!.Attribute ("Thickness"));
		// Flat Y 200 is the plate height from BendShop's 300 × 200 rectangle.
		Assert.Equal ("200", (string) meta.Element ("Part")!.Element ("Flat")!.Attribute ("Y"));
		Assert.Equal (7, meta.Element ("Configurations")!.Elements ().Count ());
	}

	[Fact]
	public void ExternalPostGivesThePartFileWithItsBends ()
	{
		var part = LoadBracket ();
		var copy = Part.LoadFX (new MemoryStream ((byte[]) Flux.Hub.GenerateNC (part, "external")));
		// IntAngle holds interior angles, so the mountain bend reads 120 here although the XML
		// program wrote -120.
		Assert.Equal ([90.0, 120.0], copy.BendTech.Ops.Select (a => a.IntAngle));
		Assert.Equal (part.Info.FileName, copy.Info.Q.Dict["SourceFXPath"]);
	}

	[Fact]
	public void GeccoSequenceNamesThePartsPrograms ()
	{
		var part = LoadBracket ();
		Flux.Hub.GenerateNC (part, "gecco");
		// The result is not used; the test reads the file at CodeFileName, which names the
		// programs after the part.
		var text = File.ReadAllText (part.Info.CodeFileName);
		Assert.Contains ("\"Bracket.bnc\"", text);
		Assert.Contains ("\"Bracket.jupidu\"", text);
	}

	[Fact]
	public void StandInPostWritesTheBendProgramAndMCBReaderReadsItBack ()
	{
		var part = LoadBracket ();
		// After the 0 return, the program is read back from CodeFileName through MCBtoTXT, which
		// BendShop.Start set to MCBReader.Convert.
		Assert.Equal (0, Flux.Hub.GenerateNC (part, "Komatsu"));
		var text = Flux.Hub.MCBtoTXT (part.Info.CodeFileName);
		// "BG 10 150 5" is op index 1's first gauge position from BendShop: (10 × 1, 50 + 100 × 1,
		// 5).
		Assert.Contains ("BEND 2 ANGLE 120 RADIUS 3 LENGTH 200 X 150 BG 10 150 5 PUNCH P88 DIE V16", text);
		// An unknown post name gives null rather than throwing.
		Assert.Null (Flux.Hub.GenerateNC (part, "no such post"));
	}

	[Fact]
	public void EINReportListsTheCellsToolsAndBends ()
	{
		var part = LoadBracket ();
		var shelf = new Flux.BCComponent { Item = new Flux.BCItem { Name = "Pallet A" }, Corner = new (100, 200) };
		var cell = new Flux.BCellTech { Tech = part.BendTech, GripperBC = new Flux.BCComponent { Item = new Flux.BGripper { Name = "Jaw 60" } } };
		cell.Pickup = new Flux.BCPickup { Tech = part.BendTech, Shelf = shelf };
		cell.Deposits.Add (new Flux.BCDeposit { Shelf = shelf });
		// The 12 set here is the value the report's parts column must show.
		cell.DPlan.CTotalParts = 12;
		part.BendTech.Cell = cell;
		var text = Flux.BCellTech.EINWriter (part);
		Assert.Contains ("Machine:      Brake 1", text);
		Assert.Contains ("|  2 | AirBend                      |  120.0 |  1 -  1 |   10.00 150.00   5.00 |", text);
		Assert.Contains ("| P88", text);
		Assert.Contains ("Jaw 60", text);
		Assert.Contains ("|   12  |", text);
	}
}
