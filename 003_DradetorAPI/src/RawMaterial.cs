namespace Dradetor.API;

using PRM = Dradetor.RawMaterial;

/// <summary>Api wrapper over the model type Dradetor.RawMaterial</summary>
public class RawMaterial
{
	private readonly Dradetor.RawMaterial Q;

	/// <summary>Create an instance</summary>
	/// <param name="material">The material to which this belongs</param>
	/// <param name="rmName">Raw material name A36 or HR Blanked Ste</param>
	/// <param name="thickness"></param>
	/// <exception cref="APIException"></exception>
	public RawMaterial (Material material, string rmName, float thickness)
	: this (Construct (material, rmName, thickness))
	{ }

	/// <summary>The name</summary>
	public string Name => Q.Name;

	/// <summary>Sets alt names for this RM</summary>
	public IEnumerable<string> AltNames
	{
		get => Q.AltNames;
		set
		{
			var keys = value.CleanupKeys ();
			// Same rule as Material.AltNames: only added names are checked against all raw
			// materials.
			if (keys?.Except (Q.AltNames ?? []).Any (x => PRM.Find (x) is not null) ?? false)
			{
				throw new APIException((Str)EStr.DuplicateRawMaterialName);
			}

			Q.AltNames = keys.IsBlank () ? null : keys;
		}
	}

	/// <summary>It's material</summary>
	public string Material => Q.Matl.Name;
	/// <summary>It's thickness (in or mm)</summary>
	public float Thickness => Q.Thickness;
	/// <summary>Bridge gap from cam settings of this RM</summary>
	public double BridgeGap => Q.Settings.CAM.BridgeGap;
	/// <summary>Film</summary>
	public EFilm Film { get => Q.Film; set => Q.Film = value; }
	/// <summary>Treatment</summary>
	public ETreatment Treatment
	{
		get => Q.Treatment;
		set => Q.Treatment = value;
	}

	/// <summary>
	/// Passes straight through to the wrapped raw material.
	/// </summary>
	public ESurface Surface
	{
		get => Q.Surface;
		set => Q.Surface = value;
	}

	/// <summary>Enumerates all of the RawMaterials use Material.All to get appropriate materials</summary>
	public static IEnumerable<RawMaterial> All =>
						Dradetor.Material.All.SelectMany (m =>
							 m.RawMaterials.Select (Wrap)).NonNull ();

	/// <summary>Finds the raw material</summary>
	/// <param name="name">Ignores case</param>
	/// <returns>May be null</returns>
	public static RawMaterial? Find (string name) => Wrap (PRM.Find (name));

	/// <summary>Cut machines with PageRef type LTT that match this wkc</summary>
	public IEnumerable<string> GetCompatibleLTTs (int machineID)
	{
		if (Q is null)
			return [];
		// Only the returned page list is used; the ref page is discarded.
		PageRef page = default;
		var pars = Q.GetCompatiblePages (machineID, ref page);
		return pars.Select (x => x.Desc);
	}

	/// <summary>Gets the name of this raw material</summary>
	public override string ToString () => Name;

	internal RawMaterial (Dradetor.RawMaterial mat) => Q = mat;

	internal static RawMaterial? Wrap (Dradetor.RawMaterial? q)
		=> q is null ? null : new (q);

	/// <summary>
	/// Matches the material by name without regard to case; throws if no material matches. This
	/// builds the raw material but does not register it.
	/// </summary>
	internal static PRM Construct (Material material, string rmName, float thickness)
	{
		var mat = Dradetor.Material.All.FirstOrDefault (m => m.Name
								.EqualsIC (material.Name)) ??
									throw new APIException((Str)EStr.RawMaterialMatlNotFound);
		return new PRM (mat, rmName, thickness);
	}
}
