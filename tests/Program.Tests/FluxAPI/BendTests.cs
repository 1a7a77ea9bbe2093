/*
 * Checks the bend model that Part.Load builds from the part file BendShop writes and the brake
 * BendShop installs: machine data, tool mounts, and the two ops with their angles, radii and
 * lengths. It then edits ops through BendOpGlob and BendOpsGlob, sends the machine's files out
 * with GetConfig and back with SetConfig, and uninstalls the brake. The Flux engine collection
 * keeps these tests from running in parallel with the other tests that share the engine's global
 * state.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection ("Flux engine")]
public class BendTests
{
	[Fact]
	public void BendModelComesFromThePartFileAndTheInstalledBrake ()
	{
		var data = BendShop.Start ();
		var part = Part.Load (BendShop.MakePartFile (data));

		var bt = part.BendTech;
		Assert.Equal ("Brake 1", bt.Machine.NCName);
		Assert.Equal (100, bt.Machine.Tonnage);
		Assert.Equal (3000, bt.Machine.TableLength);
		Assert.Equal (["P88", "V16"], bt.Setup.Mounts.Select (a => a.ToolName));
		// 1300 is the 1500 XPosition less half the mount's 400 length.
		Assert.Equal (1300, bt.Setup.Mounts[0].LPosition);
		Assert.Equal (1, bt.Setup.GetStationNumber (1));
		var ops = bt.Ops;
		Assert.Equal ([90.0, 120.0], ops.Select (a => a.IntAngle));
		Assert.Equal ([2.0, 3.0], ops.Select (a => a.Radius));
		Assert.Equal ([300.0, 200.0], ops.Select (a => a.BendLength));
		Assert.Equal ([false, true], ops.Select (a => a.IsMountain));
		// BendShop sets the gauge Y to 50 + 100 × op index, which gives 150 for the second op.
		Assert.Equal (150, ops[1].BGData[0].Position.Y);
		Assert.Equal ("V16", ops[0].UsedDie.Name);
		Assert.Equal (EBendKind.AirBend, ops[0].Kind);
		Assert.True (ops[0].Deduction > 0 && ops[0].Deduction != ops[1].Deduction);

		// Bumping and grouping edit the ops the part holds.
		new BendOpGlob (ops[0]) { BumpSteps = 4 };
		new BendOpsGlob (ops).GroupBends (false);
		Assert.Equal (4, bt.Ops[0].ActualBumpSteps);
		Assert.Equal (bt.Ops[0].SeqNo, bt.Ops[1].SeqNo);

		var index = Assert.IsType<BMCIndex> (Assert.Single (Machine.Installed));
		Assert.Equal ((BendShop.Brake, 100.0), (index.Id, index.Tonnage));
		Assert.Equal (BendShop.Brake, Assert.IsType<BMCIndex> (Assert.Single (Machine.Available)).Id);

		// A machine's files go out with GetConfig and come back with SetConfig.
		var cfg = Path.Combine (data, "cfg");
		bt.Machine.GetConfig (cfg);
		// A plain text replace, so it only works if options.ini holds exactly Tonnage=100.
		File.WriteAllText (Path.Combine (cfg, "options.ini"), File.ReadAllText (Path.Combine (cfg, "options.ini")).Replace ("Tonnage=100", "Tonnage=80"));
		bt.Machine.SetConfig (cfg);
		Assert.Equal (80, BendMachine.Get (BendShop.Brake).Tonnage);
		Assert.True (Machine.Uninstall (BendShop.Brake));
		Assert.Empty (Machine.Installed);
	}

	[Fact]
	public void UngroupedBendGetsItsOwnSequenceNumberBack ()
	{
		var ops = Part.Load (BendShop.MakePartFile (BendShop.Start ())).BendTech.Ops;
		new BendOpsGlob (ops).GroupBends (false);
		new BendOpGlob (ops[1]).UngroupBend ();
		// After ungrouping, the second op again has a sequence number of its own, so the two
		// numbers are 0 and 1.
		Assert.Equal ([0, 1], ops.Select (a => a.SeqNo));
	}
}
