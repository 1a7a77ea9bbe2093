// Stand-in for the CAM engine (Flux): the bend data of the part file. The stand-in's JSON "FX"
// file keeps a part's bend tech under "bend": its machine (by id, read from the data folder), its
// setups with their tool mounts and stations, its ops with their backgauge data, and the codes
// its bend check found; and its bend cell (gripper, pallets, regrip stations), whose cycle is
// worked out again on reading.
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
		if (bend["cell"] is JsonObject cell) ReadCell(bt, cell);
	}

	/// <summary>
	/// The cell's gripper is found by name among the data folder's grippers (a jaw gripper when no
	/// cup gripper has that name); its pallets and regrip stations are kept in the file.
	/// </summary>
	static void ReadCell(BendTech bt, JsonObject c)
	{
		var name = (string)c["gripper"];
		var cell = new BCellTech { Tech = bt, Payload = (float?)c["payload"] ?? 0 };
		cell.GripperBC = new BCComponent { Item = (BGripper)BCupGrip.Get(name) ?? new BGripper { Name = name }, Center = P2(c["gripperAt"]) };
		cell.Components.AddRange((c["components"] as JsonArray ?? []).OfType<JsonObject>().Select(a => new BCComponent
		{
			Item = (string)a["kind"] == "regrip" ? new BRegripStn { Name = (string)a["name"], YPins = (a["yPins"] as JsonArray ?? []).Select(b => (double)b).ToArray() } : new BCItem { Name = (string)a["name"] },
			Center = P2(a["center"]), Corner = P2(a["corner"]), IsTurned90 = (bool?)a["turned90"] ?? false, HasSeparatorSheet = (bool?)a["separator"] ?? false,
		}));
		cell.Pickup = new BCPickup { Tech = bt, Shelf = cell.Components.ElementAtOrDefault((int?)c["pickup"] ?? -1) };
		cell.Deposits.Add(new BCDeposit { Tech = bt, Shelf = cell.Components.ElementAtOrDefault((int?)c["deposit"] ?? -1) });
		cell.DPlan.CTotalParts = (int?)c["parts"] ?? 0;
		bt.Cell = cell;
		cell.Simulate();
	}

	static JsonObject WriteCell(BCellTech cell)
	{
		JsonArray P(Point2 p) => new(p.X, p.Y);
		return new JsonObject
		{
			["gripper"] = cell.Gripper?.Name, ["gripperAt"] = P(cell.GripperBC?.Center ?? default), ["payload"] = cell.Payload, ["parts"] = cell.DPlan.CTotalParts,
			["components"] = new JsonArray(cell.Components.Select(a => (JsonNode)new JsonObject
			{
				["name"] = a.Item?.Name, ["kind"] = a.Item is BRegripStn ? "regrip" : "pallet", ["center"] = P(a.Center), ["corner"] = P(a.Corner),
				["turned90"] = a.IsTurned90, ["separator"] = a.HasSeparatorSheet,
				["yPins"] = new JsonArray(((a.Item as BRegripStn)?.YPins ?? []).Select(b => (JsonNode)b).ToArray()),
			}).ToArray()),
			["pickup"] = cell.Components.IndexOf(cell.Pickup?.Shelf), ["deposit"] = cell.Components.IndexOf(cell.Deposits.FirstOrDefault()?.Shelf),
		};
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
			["cell"] = bt.Cell == null ? null : WriteCell(bt.Cell),
		};
	}

	static int[] Ints(JsonNode a) => (a as JsonArray ?? []).Select(b => (int)b).ToArray();
	static Point2 P2(JsonNode a) => a is JsonArray p ? new Point2((double)p[0], (double)p[1]) : default;
	static Point3 P3(JsonNode a) => a is JsonArray p ? new Point3((double)p[0], (double)p[1], (double)p[2]) : default;
}
