namespace Program.Tests.FluxAPI;

/// <summary>The engine's data folder (FLUXSDK_DATA)</summary>
static class DataFolder
{
	/// <summary>Points FLUXSDK_DATA at a fresh, empty folder and gives its path.</summary>
	public static string New()
	{
		var data = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("FLUXSDK_DATA", data);
		return data;
	}
}
