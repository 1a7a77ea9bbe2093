// Stand-in for the CAM engine (Flux): the material database. Kept as one JSON file in the data
// folder (<data>/Material/materials.json), so a material added by one process is found by the
// next one; the last id given out is kept beside it, so no id is given out twice.
using System.IO;
using System.Text.Json;
using Flux.API;

namespace Flux;

public class Material
{
	public struct BKFactor
	{
		public float RTRatio { get; set; }
		public float KFactor { get; set; }
	}

	public int Id { get; set; }
	public string Name { get; set; }
	public string DisplayName { get; set; }
	public string NCName { get; set; }
	public string[] AltNames { get; set; } = [];
	public int BendAlias { get; set; }
	public int LaserAlias { get; set; }
	public float Density { get; set; }
	public float EModulus { get; set; }
	public float Tensile { get; set; }
	public float SpringbackFactor { get; set; }
	public bool Magnetic { get; set; }
	public bool Standard { get; set; }
	public BKFactor[] BendKFactor { get; set; } = [];
	public override string ToString() => Name;
	public Material Copy() => (Material)MemberwiseClone();

	/// <summary>
	/// K-factor for the radius to thickness ratio, interpolated in the table (rows by ratio);
	/// 0.5 when the table is empty.
	/// </summary>
	public double GetKFactor(double thickness, double radius)
	{
		var t = BendKFactor.OrderBy(a => a.RTRatio).ToArray();
		if (t.Length == 0 || thickness <= 0) return 0.5;
		var r = radius / thickness;
		if (r <= t[0].RTRatio) return t[0].KFactor;
		for (int i = 1; i < t.Length; i++)
			if (r <= t[i].RTRatio)
				return t[i - 1].KFactor + (t[i].KFactor - t[i - 1].KFactor) * (r - t[i - 1].RTRatio) / (t[i].RTRatio - t[i - 1].RTRatio);
		return t[^1].KFactor;
	}

	/// <summary>The alternative names, trimmed, without blanks and doubles.</summary>
	public void UpdateAltNames() => AltNames = AltNames.Where(a => !a.IsBlank()).Select(a => a.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();

	static string FileName => Path.Combine(FX.DataDir, "Material", "materials.json");
	static List<Material> sAll;
	static string sLoadedFrom;

	public static IReadOnlyList<Material> All
	{
		get
		{
			if (sAll == null || sLoadedFrom != FileName)
			{
				sLoadedFrom = FileName;
				sAll = File.Exists(FileName) ? JsonSerializer.Deserialize<List<Material>>(File.ReadAllText(FileName)) ?? new() : new();
			}
			return sAll;
		}
	}

	static void Save()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(FileName));
		File.WriteAllText(FileName, JsonSerializer.Serialize(sAll, new JsonSerializerOptions { WriteIndented = true }));
	}

	static string LastIdFileName => Path.Combine(FX.DataDir, "Material", "last-id.txt");

	/// <summary>
	/// A new material, not yet in the database, with an id no material of the data folder has had:
	/// one past the last id given out and past every id in the database.
	/// </summary>
	public static Material New()
	{
		var last = File.Exists(LastIdFileName) ? int.Parse(File.ReadAllText(LastIdFileName)) : 0;
		var id = Math.Max(last, All.Count == 0 ? 0 : All.Max(a => a.Id)) + 1;
		Directory.CreateDirectory(Path.GetDirectoryName(LastIdFileName));
		File.WriteAllText(LastIdFileName, id.ToString());
		return new() { Id = id, Name = "" };
	}

	/// <summary>Adds the material (or replaces the one with its id) and saves the database.</summary>
	public static void Add(Material m)
	{
		if (m == null) return;
		_ = All;
		sAll.RemoveAll(a => a.Id == m.Id);
		sAll.Add(m);
		Save();
	}

	public static void Remove(Material m)
	{
		if (m == null) return;
		_ = All;
		if (sAll.RemoveAll(a => a.Id == m.Id) > 0) Save();
	}

	/// <summary>
	/// The material of that name; when not strict, also one whose display, NC or alternative name
	/// matches. Null when none does.
	/// </summary>
	public static Material Find(string name, bool strict)
	{
		if (name.IsBlank()) return null;
		bool Eq(string a) => string.Equals(a, name, StringComparison.OrdinalIgnoreCase);
		return All.FirstOrDefault(a => Eq(a.Name))
			?? (strict ? null : All.FirstOrDefault(a => Eq(a.DisplayName) || Eq(a.NCName) || a.AltNames.Any(Eq)));
	}
}

/// <summary>The bend calculation's cache of material values.</summary>
public static class TBSBendCalc
{
	public static int Flushes { get; private set; }
	public static void FlushMatlCache() => Flushes++;
}
