using System.Linq;

namespace Flux.API;

public partial class FBoost
{
	/// <summary>
	/// Reloads the engine's bend-check configuration.
	/// </summary>
	public static void RefreshConfig() => Flux.FX.ReloadConfig();

	/// <summary>
	/// Loads the named form meshes of a meshes file, scaled for the sheet thickness.
	/// </summary>
	public static Dictionary<string, Mesh3> LoadBoostMeshes(string file, double thickness)
		=> Flux.Mesh3.LoadNamed(file, thickness).ToDictionary(a => a.Key, a => Mesh3.Wrap(a.Value));

	/// <summary>
	/// Applies the measured corrections of a Jupidu file to the part file and saves the result as
	/// newfile. Returns null on success, otherwise the check code of the failure.
	/// </summary>
	public static E? UpdateJupidu(string file, string jupiduFile, string newfile, bool console)
		=> Flux.Jupidu.Update(file, jupiduFile, newfile, console);
}
