// Stand-in for the CAM engine (Flux): the part file. The engine's FX format is not known here, so
// this stand-in keeps a part as one plain JSON document of its own: header info, flags, the flat
// drawing's entities, the 3D model's bound, the fold tech's machine (the fold tech is made again on
// reading) and the entries the plug-ins (IFXHook) add.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Flux;

public static partial class PartFile
{
	public static Part Load(string file)
	{
		using var stm = File.OpenRead(file);
		return Read(stm, file);
	}

	/// <summary>Reads a part; null when the stream holds no part document.</summary>
	public static Part Read(Stream stm, string file)
	{
		JsonObject doc;
		try { doc = JsonNode.Parse(stm) as JsonObject; }
		catch (JsonException) { return null; }
		if (doc?["info"] is not JsonObject info) return null;

		var part = new Part();
		var pi = part.Info;
		pi.FileName = file;
		pi.Name = (string)info["name"];
		pi.MatlName = (string)info["material"];
		pi.Thickness = (double?)info["thickness"] ?? 0;
		pi.Guid = Guid.TryParse((string)info["guid"], out var g) ? g : Guid.NewGuid();
		pi.Author = (string)info["author"];
		pi.Comments = (string)info["comments"];
		pi.Customer = (string)info["customer"];
		pi.JobNumber = (string)info["jobNumber"];
		pi.PartID = (string)info["partID"];
		pi.NCMaterial = (string)info["ncMaterial"];
		pi.SrcFilename = (string)info["source"];
		pi.Tensile = (double?)info["tensile"] ?? 0;
		pi.EModulus = (double?)info["eModulus"] ?? 0;
		pi.Density = (double?)info["density"] ?? 0;
		if (info["dict"] is JsonObject dict)
			foreach (var (k, v) in dict)
				pi.Dict[k] = v?.ToString();
		part.Flags = (Part.EFlags)((int?)doc["flags"] ?? 0);
		part.Category = (Part.ECategory)((int?)doc["category"] ?? 0);

		if (doc["dwg"] is JsonArray ents)
		{
			part.Dwg = new Drawing2 { Owner = part };
			foreach (var e in ents.OfType<JsonObject>())
			{
				var pts = e["pts"] is JsonArray pa ? pa.Select(a => new Point2((double)a[0], (double)a[1])).ToArray() : [];
				switch ((string)e["type"])
				{
					case "pline":
						var segs = ((JsonArray)e["segs"]).Select(s => new Segment(new Point2((double)s[0], (double)s[1]), new Point2((double)s[2], (double)s[3]), (double)s[4]));
						part.Dwg.Entities.Add(new E2Pline(new Pline(segs, (bool?)e["closed"] ?? false)) { Layer = (string)e["layer"] });
						break;
					case "bendline":
						part.Dwg.Entities.Add(new E2Bendline
						{
							Pts = pts, Angle = (double?)e["angle"] ?? 0, InteriorAngle = (double?)e["interiorAngle"] ?? 0,
							Radius = (double?)e["radius"] ?? 0, KFactor = (double?)e["kFactor"] ?? 0, SeqNo = (short)((int?)e["seqNo"] ?? 0),
						});
						break;
				}
			}
		}
		if (doc["model"] is JsonObject model && model["bound"] is JsonArray b)
			part.Model = new Model3 { Bound = new Bound3(new Point3((double)b[0], (double)b[1], (double)b[2]), new Point3((double)b[3], (double)b[4], (double)b[5])) };
		if (doc["bend"] is JsonObject bend) ReadBend(part, bend);
		if (doc["fold"] is JsonObject fold) part.DoSwitchToFolding(EDoFlags.None, FoldMachine.Get((string)fold["machine"]));
		// The plug-ins' own entries come back to them, then they see the loaded part.
		var data = (doc["extra"] as JsonObject ?? []).ToDictionary(a => a.Key, a => Convert.FromBase64String((string)a.Value));
		foreach (var hook in Brick.All<IFXHook>()) hook.OnFXLoading(part, data);
		foreach (var hook in Brick.All<IFXHook>()) hook.OnFXLoaded(part);
		return part;
	}

	public static void Write(Part part, Stream stm)
	{
		var pi = part.Info;
		var dict = new JsonObject();
		foreach (var (k, v) in pi.Dict)
			dict[k] = v;
		var doc = new JsonObject
		{
			["info"] = new JsonObject
			{
				["name"] = pi.Name, ["material"] = pi.MatlName, ["thickness"] = pi.Thickness, ["guid"] = pi.Guid.ToString(),
				["author"] = pi.Author, ["comments"] = pi.Comments, ["customer"] = pi.Customer, ["jobNumber"] = pi.JobNumber,
				["partID"] = pi.PartID, ["ncMaterial"] = pi.NCMaterial, ["source"] = pi.SrcFilename,
				["tensile"] = pi.Tensile, ["eModulus"] = pi.EModulus, ["density"] = pi.Density, ["dict"] = dict,
			},
			["flags"] = (int)part.Flags,
			["category"] = (int)part.Category,
		};
		if (part.Dwg != null)
		{
			var ents = new JsonArray();
			foreach (var e in part.Dwg.Entities)
			{
				if (e is E2Pline ep)
					ents.Add(new JsonObject
					{
						["type"] = "pline", ["layer"] = e.Layer, ["closed"] = ep.Pline.IsClosed,
						["segs"] = new JsonArray(ep.Pline.Segs.Select(s => (JsonNode)new JsonArray(s.A.X, s.A.Y, s.B.X, s.B.Y, s.Bulge)).ToArray()),
					});
				else if (e is E2Bendline bl)
					ents.Add(new JsonObject
					{
						["type"] = "bendline", ["pts"] = new JsonArray(bl.Pts.Select(p => (JsonNode)new JsonArray(p.X, p.Y)).ToArray()),
						["angle"] = bl.Angle, ["interiorAngle"] = bl.InteriorAngle, ["radius"] = bl.Radius, ["kFactor"] = bl.KFactor, ["seqNo"] = (int)bl.SeqNo,
					});
			}
			doc["dwg"] = ents;
		}
		if (part.Model != null)
		{
			var b = part.Model.Bound;
			doc["model"] = new JsonObject { ["bound"] = new JsonArray(b.Min.X, b.Min.Y, b.Min.Z, b.Max.X, b.Max.Y, b.Max.Z) };
		}
		if (part.BendTech != null) doc["bend"] = WriteBend(part.BendTech);
		if (part.FoldTech != null) doc["fold"] = new JsonObject { ["machine"] = part.FoldTech.FMachine?.Id };
		// Entries the plug-ins add while the part is saved go into the file with it.
		var data = new Dictionary<string, byte[]>();
		foreach (var hook in Brick.All<IFXHook>()) hook.OnFXSaving(part, data);
		if (data.Count > 0)
			doc["extra"] = new JsonObject(data.Select(a => KeyValuePair.Create(a.Key, (JsonNode)Convert.ToBase64String(a.Value))));
		using (var w = new Utf8JsonWriter(stm, new JsonWriterOptions { Indented = true }))
			doc.WriteTo(w);
		foreach (var hook in Brick.All<IFXHook>()) hook.OnFXSaved(part);
	}
}
