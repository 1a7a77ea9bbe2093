namespace Flux.API
{
	/// <summary>
	/// The numbers count the filmed sides, 0 to 2.
	/// </summary>
	public enum EFilm
	{
		None = 0,
		OneSide = 1,
		TwoSides = 2,
	}

	/// <summary>
	/// None is 0 and is the default.
	/// </summary>
	public enum EGrain
	{
		None, //no grain
		Horizontal, //Grain horizontal with length/penetration distance
		Vertical, //Grain vertical with perpendicular distance to length/penetration distance
	}

	/// <summary>
	/// Std is 0 and is the default surface.
	/// </summary>
	public enum ESurface
	{
		Std, //Standard
		Matte, //External visible surfaces avoid marks
		Ground, //Ground effect
		FineGround, //Fine grained ground
		Polished, //Mirror effect
		HotRolled, //Unmachined / hot rolled
		ColdRolled, //Cold rolled bright process with oil film
		Annealed, //Hardness annealed
		Hardened, //Hardened shot blast
		Anodized, //Aluminium only
	}

	/// <summary>
	/// None is 0 and is the default treatment.
	/// </summary>
	public enum ETreatment
	{
		None, //no treatment
		ElectroGalv, //Electro galvanized
		HotDipGalv, //Hot dip galvanised
		Galv, //Galvanised
		Primered, //Primered
		Scaled, //Sandblasted
	}
}
