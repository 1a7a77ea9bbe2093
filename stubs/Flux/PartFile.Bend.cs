// Stand-in for the CAM engine (Flux): the bend data of the part file. The stand-in's JSON "FX"
// file keeps a part's bend tech under "bend": its machine (by id, read from the data folder), its
// setups with their tool mounts and stations, its ops with their backgauge data, and the codes
// its bend check found.
using System.Text.Json.Nodes;
using Flux.API;

namespace Flux;

public static partial class PartFile
{
	static void ReadBend(Part part, JsonObject bend)
	{
		var bt = new BendTech { Owner = part, Machine = BendMachine.Get((string)bend["machine"]), Material = (string)bend["material"] ?? part.Info.MatlName };
		bt.NCPictures = (bool?)bend["ncPictures"] ?? false;
		bt.BendToolShorterBy = (double?)bend["toolShorterBy"] ?? 0;
		foreach (var (s, i) in (bend["setups"] as JsonArray ?? []).OfType<JsonObject>().Numbered())
		{
			var setup = new BendSetup { Index = i };
			foreach (var m in (s["mounts"] as JsonArray ?? []).OfType<JsonObject>())
			{
				var name = (string)m["tool"];
				BTool tool = (string)m["kind"] switch { "punch" => new BPunch { Name = name }, "die" => new BDie { Name = name }, _ => new BAdapter { Name = name } };
				var mount = new BendMount { Tool = tool, Length = (double?)m["length"] ?? 0, XPosition = (double?)m["x"] ?? 0, IsFlipped = (bool?)m["flipped"] ?? false };
				mount.Pieces.Add(new BToolPiece { Kind = BTool.EPiece.Body, Length = mount.Length, OrderNo = 1 });
				setup.Mounts.Add(mount);
			}
			setup.Stations = (s["stations"] as JsonArray ?? []).OfType<JsonObject>()
				.Select(a => new BStation { IsUpper = (bool?)a["upper"] ?? false, Mounts = Ints(a["mounts"]) }).ToArray();
			bt.Setups.Add(setup);
		}
		foreach (var (o, i) in (bend["ops"] as JsonArray ?? []).OfType<JsonObject>().Numbered())
		{
			var setup = bt.Setups.ElementAtOrDefault((int?)o["setup"] ?? 0);
			var op = new BendOp
			{
				Tech = bt, Setup = setup, Index = i, SeqNo = (int?)o["seqNo"] ?? i, Name = $"Bend {i + 1}",
				Kind = Enum.TryParse<EBendKind>((string)o["kind"], out var k) ? k : EBendKind.AirBend, Method = (string)o["method"] ?? "AirBend",
				IntAngle = (double?)o["angle"] ?? 0, Radius = (double?)o["radius"] ?? 0, BendLength = (double?)o["length"] ?? 0,
				FlatWidth = (double?)o["flatWidth"] ?? 0, XPosition = (double?)o["x"] ?? 0, Deduction = (double?)o["deduction"] ?? 0,
				BumpSteps = (int?)o["bumpSteps"] ?? 0, OpenStroke = (double?)o["openStroke"] ?? 0, DieHeight = (double?)o["dieHeight"] ?? 0,
				PunchHeight = (double?)o["punchHeight"] ?? 0, BendingForce = (double?)o["force"] ?? 0, IsMountain = (bool?)o["mountain"] ?? false,
				Comments = (string)o["comments"], PunchMounts = Ints(o["punchMounts"]),
			};
			if (setup != null) op.Mounts.AddRange(Ints(o["mounts"]).Select(a => setup.Mounts[a]));
			if (o["bg"] is JsonArray bg)
				op.BGData = bg.OfType<JsonObject>().Select(a => new BGData { Position = P3(a["pos"]), Retraction = P3(a["retract"]), Surface = (int?)a["surface"] ?? 0 })
					.Concat(Enumerable.Range(0, 3).Select(_ => new BGData())).Take(Math.Max(3, bg.Count)).ToArray();
			bt.Ops.Add(op);
		}
		bt.BoostErrors.AddRange((bend["errors"] as JsonArray ?? []).Select(a => Enum.Parse<FBoost.E>((string)a)));
		part.BendTech = bt;
	}

	static JsonObject WriteBend(BendTech bt)
	{
		JsonArray P(Point3 p) => new(p.X, p.Y, p.Z);
		JsonArray I(IEnumerable<int> a) => new(a.Select(b => (JsonNode)b).ToArray());
		return new JsonObject
		{
			["machine"] = bt.Machine?.Id, ["material"] = bt.Material, ["ncPictures"] = bt.NCPictures, ["toolShorterBy"] = bt.BendToolShorterBy,
			["setups"] = new JsonArray(bt.Setups.Select(s => (JsonNode)new JsonObject
			{
				["mounts"] = new JsonArray(s.Mounts.Select(m => (JsonNode)new JsonObject
				{
					["tool"] = m.Tool?.Name, ["kind"] = m.Tool switch { BPunch => "punch", BDie => "die", _ => "adapter" },
					["length"] = m.Length, ["x"] = m.XPosition, ["flipped"] = m.IsFlipped,
				}).ToArray()),
				["stations"] = new JsonArray(s.Stations.Select(a => (JsonNode)new JsonObject { ["upper"] = a.IsUpper, ["mounts"] = I(a.Mounts) }).ToArray()),
			}).ToArray()),
			["ops"] = new JsonArray(bt.Ops.Select(o => (JsonNode)new JsonObject
			{
				["setup"] = o.Setup?.Index ?? 0, ["seqNo"] = o.SeqNo, ["kind"] = o.Kind.ToString(), ["method"] = o.Method,
				["angle"] = o.IntAngle, ["radius"] = o.Radius, ["length"] = o.BendLength, ["flatWidth"] = o.FlatWidth, ["x"] = o.XPosition,
				["deduction"] = o.Deduction, ["bumpSteps"] = o.BumpSteps, ["openStroke"] = o.OpenStroke, ["dieHeight"] = o.DieHeight,
				["punchHeight"] = o.PunchHeight, ["force"] = o.BendingForce, ["mountain"] = o.IsMountain, ["comments"] = o.Comments,
				["mounts"] = I(o.Mounts.Select(m => o.Setup?.Mounts.IndexOf(m) ?? -1)), ["punchMounts"] = I(o.PunchMounts),
				["bg"] = new JsonArray(o.BGData.Select(b => (JsonNode)new JsonObject { ["pos"] = P(b.Position), ["retract"] = P(b.Retraction), ["surface"] = b.Surface }).ToArray()),
			}).ToArray()),
			["errors"] = new JsonArray(bt.BoostErrors.Select(a => (JsonNode)a.ToString()).ToArray()),
		};
	}

	static int[] Ints(JsonNode a) => (a as JsonArray ?? []).Select(b => (int)b).ToArray();
	static Point3 P3(JsonNode a) => a is JsonArray p ? new Point3((double)p[0], (double)p[1], (double)p[2]) : default;
}
