using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

/// <summary>
/// A data folder with the models folder's press brake installed, the engine hooks set as Library.Init
/// sets them, and a part file with two bends on that brake.
/// </summary>
static class BendShop
{
	public const string Brake = "Brake1";

	/// <summary>A fresh data folder; the models folder is the one shipped beside the engine.</summary>
	public static string Start ()
	{
		var data = DataFolder.New ();
		Environment.SetEnvironmentVariable ("FLUXSDK_WAD", Path.Combine (AppContext.BaseDirectory, "wad"));
		// Library.DoInit sets these before its licence check, which refuses here.
		Flux.Hub.GenerateNC = CallbackTests.CallBack<Func<object, string, object>> ("GenerateNC");
		Flux.Hub.MCBtoTXT = MCBReader.Convert;
		Flux.BCellTech.EINWriter = EINWriter.GenerateEIN;
		Flux.Machine.Reload (Brake);
		Assert.True (Machine.Install (Brake));
		return data;
	}

	/// <summary>
	/// A 300 x 200 steel plate, 2 thick, with a 90° bend (radius 2) and a 120° mountain bend (radius 3),
	/// tooled with punch P88 over die V16, saved as FX in the data folder.
	/// </summary>
	public static string MakePartFile (string data)
	{
		var part = new Flux.Part ();
		part.Info.Name = "Bracket";
		part.Info.MatlName = "Steel";
		part.Info.Thickness = 2;
		part.Dwg = Flux.Drawing2.Rectangle (0, 0, 300, 200, part);
		part.Dwg.Entities.Add (new Flux.E2Bendline { Pts = [new (0, 50), new (300, 50)], InteriorAngle = 90, Radius = 2, KFactor = 0.4, SeqNo = 1 });
		part.Dwg.Entities.Add (new Flux.E2Bendline { Pts = [new (50, 150), new (250, 150)], Angle = -60, InteriorAngle = 120, Radius = 3, KFactor = 0.4, SeqNo = 2 });
		part.FoldTo3D ();
		Assert.Equal (Flux.EResult.OK, Flux.BendTech.Make (part, Flux.BendMachine.Get (Brake)));
		var setup = part.BendTech.Setup;
		setup.Mounts.Add (new Flux.BendMount { Tool = new Flux.BPunch { Name = "P88" }, Length = 400, XPosition = 1500 });
		setup.Mounts.Add (new Flux.BendMount { Tool = new Flux.BDie { Name = "V16" }, Length = 400, XPosition = 1500 });
		setup.Stations = [new Flux.BStation { IsUpper = true, Mounts = [0] }, new Flux.BStation { Mounts = [1] }];
		foreach (var op in part.BendTech.Ops)
		{
			op.Mounts.AddRange (setup.Mounts);
			op.PunchMounts = [0];
			op.OpenStroke = 40;
			op.BGData = [new () { Position = new (10 * op.Index, 50 + 100 * op.Index, 5) }, new () { Position = new (10 * op.Index, 50 + 100 * op.Index, 5) }, new ()];
		}
		var file = Path.Combine (data, "Bracket.fx");
		part.SaveFX (file, ESaveFX.Default);
		return file;
	}
}
