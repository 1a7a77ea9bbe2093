using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection ("Flux engine")]
public class BendCellTests
{
	/// <summary>
	/// The bracket in a cell: a four-cup gripper from the data folder at (150, 100), picked from pallet A,
	/// regripped on a station and deposited on pallet B; the robot carries 0.5 kg.
	/// </summary>
	static Part LoadCellPart ()
	{
		var data = BendShop.Start ();
		Directory.CreateDirectory (Path.Combine (data, "Gripper"));
		new Flux.BCupGrip { Name = "Cups 4", CupPos = [new (-100, -50), new (100, -50), new (-100, 50), new (200, 50)], CupType = ["S40"] }
			.SaveAs (Path.Combine (data, "Gripper", "Cups4.fxbgrip"));
		var file = BendShop.MakePartFile (data);
		var part = Flux.Part.Load (file);
		part.Info.Density = 7.85;
		var cell = new Flux.BCellTech { Tech = part.BendTech, Payload = 0.5f };
		cell.GripperBC = new Flux.BCComponent { Item = Flux.BCupGrip.Get ("Cups 4"), Center = new (150, 100) };
		cell.Components.Add (new Flux.BCComponent { Item = new Flux.BCItem { Name = "Pallet A" }, Center = new (500, 0) });
		cell.Components.Add (new Flux.BCComponent { Item = new Flux.BCItem { Name = "Pallet B" }, Center = new (-500, 0) });
		cell.Components.Add (new Flux.BCComponent { Item = new Flux.BRegripStn { Name = "Station", YPins = [20, 180] } });
		cell.Pickup = new Flux.BCPickup { Shelf = cell.Components[0] };
		cell.Deposits.Add (new Flux.BCDeposit { Shelf = cell.Components[1] });
		part.BendTech.Cell = cell;
		part.SaveFX (file, ESaveFX.Default);
		return Part.Load (file);
	}

	[Fact]
	public void CellCycleFollowsTheBends ()
	{
		var part = LoadCellPart ();
		var cell = part.BendTech.CellTech;
		Assert.Equal ("Cups 4", cell.GripperName);
		Assert.Equal (["Pallet A", "Pallet B", "Station"], cell.Components.Select (a => a.ToString ()[..a.ToString ().IndexOf (" at")]));

		// The second bend turns the part over, so a regrip comes before it.
		var stages = part.Q.BendTech.Stages.Cast<Flux.BSimStage> ().ToList ();
		Assert.Equal (["Pickup", "Bend 1", "Regrip 2", "Bend 2", "Deposit"], stages.Select (a => a.Name));
		Flux.BHub.Selection = stages[2];
		var regrip = Assert.IsType<BCRegrip> (Sys.Selection);
		Assert.Equal (1, regrip.Op.Index);
		Assert.Equal ([20f, 180f], new BSimStep (regrip, stages[2].Steps[0]).GetRegripStnPos (regrip, 0.5).ToArray ());

		// The 120° bend turns the flange 60°, in 2/3 s, as the ram closes from its 40 stroke.
		var bend = new BSimStep (regrip, stages[3].Steps[0]);
		Assert.Equal ((40.0, 20.0, 0.0), (bend.GetRamPos (0), bend.GetRamPos (0.5), bend.RamPos));
		Assert.Equal (60, bend.GetRobotPose (1).Axes[3], 6);
		Assert.Equal (2 / 3f, bend.Duration, 6);
		Assert.Equal (150, bend.GetGaugesPos (0)[0].Y);
		Assert.True (bend.Holding);

		// The cup at (200, 50) from the grip point lies off the 300 x 200 flat.
		var cups = BCupGrip.Get ("Cups 4").GetCupStatus (regrip);
		Assert.Equal ([false, false, false, true], cups.Select (a => a.isLeaking));

		var png = cell.GetPickupPNG (30, 0, 64, 48, new Color32 (255, 255, 255));
		Assert.Equal ([137, 80, 78, 71], png[..4]);
		Assert.Equal (64, png[19]);
	}

	[Fact]
	public void CupGripperCellWritesItsEINWithTheOutputs ()
	{
		var bb = new BendBoost (LoadCellPart ().Info.FileName);
		var outDir = Directory.CreateTempSubdirectory ("fluxein").FullName;
		bb.GenerateOutputs (false, true, outDir);
		var ein = Assert.Single (bb.Outputs, a => a.FilePath.EndsWith (".ein"));
		Assert.Equal (BendBoost.EOutputKind.NC, ein.FileType);
		// Each cup with its type; the cup off the flat is not used.
		var text = File.ReadAllText (ein.FilePath);
		Assert.Contains ("| Cups 4                | 0-3     | S40         |   1 | -100.00  -50.00    0.00   0.00 |", text);
		Assert.Contains ("|                       |         | S40         |   0 |  200.00   50.00    0.00   0.00 |", text);
	}

	[Fact]
	public void OverweightPartIsReportedOnThePickup ()
	{
		var part = LoadCellPart ();
		var msg = Assert.Single (BendBoost.GetMessagesFromFX (part.Info.FileName));
		Assert.Equal (Flux.EBCStatus.PartWeightProblem, msg.EC);
		var tm = BendBoost.TranslateMessage (msg);
		Assert.Equal ("Pickup: PartWeightProblem", tm.Msg["EN"]);
		// 0.942 kg of steel on a 0.5 kg robot.
		Assert.Equal (["188.4"], tm.Args);
	}
}
