using Xunit;

namespace Program.Tests.Licensing3;

public class KeyTests
{
    // The key location is read from the registry under a hidden name, which stays empty here,
    // so opening ends there and nothing is licensed.
    [Fact]
    public void OpenKeyIsRefusedAtTheKeyLocation()
    {
        var key = new Taldelor.Key.Key();
        var error = Assert.Throws<NullReferenceException>(() => key.OpenKey(null, "user", "program", 2024, "1.0", new List<int> { 1 }));
        Assert.Contains("CommonConfig.GetKeyLocation", error.StackTrace);
    }
}
