namespace Flux.API
{
	/// <summary>
	/// None is 0 and marks an invalid format for any unset value.
	/// </summary>
	public enum EFlatFormat
	{
		None, // Invalid
		GEO, 
		DXF, 
		PDG, // Polygon
	}
}
