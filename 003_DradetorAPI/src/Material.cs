namespace Dradetor.API;

using PRM = Dradetor.RawMaterial;

/// <summary>Wrapper over an material</summary>
public class Material
{
	private readonly Dradetor.Material Q;

	/// <summary>Create an Material</summary>
	/// <param name="name">Material name</param>
	public Material (string name) : this (new Dradetor.Material () { Name = name })
	{ }

	/// <summary>All the raw materials of this material</summary>
	public IEnumerable<RawMaterial> RawMaterials =>
							Q.RawMaterials.Select (RawMaterial.Wrap).NonNull ();

	/// <summary>Sets alt names for this material</summary>
	public IEnumerable<string> AltNames
	{
		get => Q.AltNames ?? [];
		set
		{
			var keys = value.CleanupKeys ();
			// Only names this material does not already have are checked; a name matching any
			// existing material is rejected.
			if (keys?.Except (Q.AltNames ?? []).Any (x => Dradetor.Material.Find (x) is not null) ?? false)
			{
				throw new APIException((Str)EStr.DuplicateMaterialName);
			}

			// An empty list is stored as null.
			Q.AltNames = keys.IsBlank () ? null : keys;
		}
	}

	/// <summary>
	/// Passes straight through to the wrapped material.
	/// </summary>
	public string BendMaterial { get => Q.BendMaterial; set => Q.BendMaterial = value; }
	/// <summary>Sets or gets the name of the material.</summary>
	public string Name { get => Q.Name; set => Q.Name = value; }

	/// <summary>All protoype materials that have been added</summary>
	public static IEnumerable<Material> All =>
							Dradetor.Material.All.Select (Wrap).NonNull ();

	/// <summary>Adds a new material</summary>
	public static void Add (Material mat)
	{
		ArgumentNullException.ThrowIfNull (mat, nameof (mat));
		// Names must be unique across materials; the check goes through the same Find used for alt
		// names.
		if (Dradetor.Material.Find (mat.Q.Name) is not null)
			throw new APIException((Str)EStr.DuplicateMaterialName);
		Dradetor.Material.Add (mat.Q);
	}

	/// <summary>Adds a raw material to a material</summary>
	public RawMaterial AddRawMaterial (string name, float thickness,
									   IEnumerable<string>? altnames = null)
	{
		// Both the main name and every alt name must be new across all raw materials.
		if (PRM.Find (name) is not null)
			throw new APIException ((Str)EStr.DuplicateRawMaterialName);

		var keys = altnames.CleanupKeys ();
		if (keys?.Any (x => PRM.Find (x) is not null) ?? false)
			throw new APIException ((Str)EStr.DuplicateRawMaterialName);
		if (keys.IsBlank ())
			keys = null;

		var raw = new PRM (Q, name, thickness) { AltNames = keys };
		// Registers the raw material with its material; the new instance is then wrapped.
		Q.AddRawMaterial (raw);		//  Lots of things happen in this call
		return new RawMaterial (raw);
	}

	/// <summary>Removes a raw material from this material</summary>
	public bool DeleteRawMaterial (RawMaterial rm)
	{
		// The raw material must belong to this material, compared without regard to case.
		if (!Name.EqualsIC (rm.Material))
			throw new APIException ((Str)EStr.BadRawMaterial);

		var mat = Dradetor.Material.Find (rm.Material) ??
				throw new APIException ((Str)EStr.RawMaterialMatlNotFound);
		// Looks the raw material up again by name, so the stored instance is the one removed.
		var raw = PRM.Find (rm.Name) ??
				throw new APIException ((Str)EStr.RawMaterialNotFound);

		return mat.Remove (raw);
	}
	/// <summary>Deletes the material</summary>
	public static void Delete (Material mat) => Dradetor.Material.Delete (mat.Q);

	/// <summary>Ignores case</summary>
	public static Material? Find (string name) => Wrap (Dradetor.Material.Find (name));

	/// <summary>Saves all materials in the Vault</summary>
	public static void SaveAll () => Dradetor.Material.SaveAll ();

	internal Material (Dradetor.Material mat) => Q = mat;

	internal static Material? Wrap (Dradetor.Material? mat) => mat is null ?
														null : new Material (mat);

	/// <summary>Initializes the static field DradetorMaterialMapping</summary>
	public static void PXMatlMapping ()
	{
		// Rebuilds the mapping from scratch, keyed case-insensitively by material; each entry
		// lists raw material name and thickness in enumeration order.
		DradetorMaterialMapping.Clear ();
		foreach (Dradetor.RawMaterial rms in Dradetor.Sheet.RawMaterials)
		{
			var rmattlist = new List<Tuple<string, float>>();
			if (!DradetorMaterialMapping.ContainsKey(rms.Matl.FName))
			{
			   rmattlist.Add(Tuple.Create(rms.FName, rms.Thickness));
			   DradetorMaterialMapping.Add(rms.Matl.FName, rmattlist);
			}
			else
			   DradetorMaterialMapping[rms.Matl.FName].Add(Tuple.Create(rms.FName, rms.Thickness));

		}
	}
	/// <summary>Static List of All Materials from Vault (db mat obj)</summary>
	public static IEnumerable<string> AllMaterials => Dradetor.Material.All.Select(x => x.FName);

	/// <summary>Static Lsit of RawMaterial names</summary>
	public static IEnumerable<string> AllRawMaterials => Dradetor.Sheet.RawMaterials.Select(x => x.FName);


	/// <summary> Static dictionary of Praxis Vault prototype raw materials</summary>
	public static Dictionary<string, List<Tuple<string,float>>> DradetorMaterialMapping =
	new (StringComparer.OrdinalIgnoreCase);
}
