namespace Flux.API
{
	/// <summary>
	/// Undefined is 0 and is the default for a new value.
	/// </summary>
	public enum EGasTypes
	{
		Undefined, //Gas type is not defined 
		N2, //Nitrogen ( for mild steel, cut quality is good)
		O2, //Oxygen ( for mild steel, cut quality is good, but edge gets oxidized)
		Air, //Air
		Argon, // Argon
		N2O2, //Mixed CH or NH: Nitrogen 16.7 % and oxygen 83.3% 
		Custom, //Custom profiled CH or NH 
	}
}
