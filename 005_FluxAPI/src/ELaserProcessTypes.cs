namespace Flux.API
{ 
	/// <summary>
	/// Sharp is 0 and is the default v-width definition.
	/// </summary>
	public enum EVWidthType
	{
		Sharp, // v-width on interior bends is inner leg to prolonged outer leg, exterior bends are outer to inner leg
		Tangent, // v-width is prolonged outer to inner leg on both sides
		Base, // v-width is defined on interior bends, remainder of leg after tangent 
		CDW, // v-width is taken from the given cutDB, fixed value not dependent on thickness
	}

	/// <summary>
	/// MM is 0 and is the default unit.
	/// </summary>
	public enum EUnit
	{
		MM,
		Inch,
		Metric = MM,
	}
}
