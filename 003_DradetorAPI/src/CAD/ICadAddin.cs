using System.Runtime.InteropServices;

namespace Dradetor.API.CAD;

/// <summary>
/// The fixed Guid is the COM interface identity, so changing members or their order breaks COM
/// clients built against it.
/// </summary>
[ComVisible(true), Guid("72D27C55-E224-4B3B-98D6-F1BFD7E3EC56")]
public interface ICadAddin {
	void Cancel();
	void GatherAssyParts(List<Part> parts, ref AssyInfo assy);
	IEnumerable<string> GetCustomProperties();
	IEnumerable<string> GetMaterials();
	string GetPartMaterial(); // for interop, cannot use out parameter :(
	string GetPartName(); // for interop, cannot use out parameter :(
	string Name { get; }
	string SettingName { get; }
	void ProduceAssembly(List<Part> Parts);
	void UploadActivePart(string partName, ref EReplace res); // for interop, cannot use out parameter :(
}
