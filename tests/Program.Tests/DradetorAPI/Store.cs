using Xunit;

namespace Program.Tests.DradetorAPI;

/// <summary>One data folder (PRAXIS_SIAMDIR) for the planning core, as an SDK client runs it</summary>
public class Store
{
	public Store ()
	{
		if (string.IsNullOrEmpty (Environment.GetEnvironmentVariable ("PRAXIS_SIAMDIR")))
			Environment.SetEnvironmentVariable ("PRAXIS_SIAMDIR", Directory.CreateTempSubdirectory ().FullName);
		Environment.SetEnvironmentVariable ("PRAXISSDKACTIVE", "YES");
	}

	public static string New (string name) => name + Guid.NewGuid ().ToString ("N") [..8];
}

[CollectionDefinition ("Dradetor")]
public class DradetorCollection : ICollectionFixture<Store> { }
