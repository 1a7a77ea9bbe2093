using Taldelor.Key.Access;
using Xunit;

namespace Program.Tests.Licensing3;

public class KeyTests
{
    private sealed class Mapper : BaseMapper
    {
        public override List<int> Modules => new List<int> { 1 };

        public override string GetCommandProtections(string name, object parameters) => "1";
    }

    // The key location is read from the registry under a hidden name, which stays empty here:
    // opening ends there, and so does the error log of every query that catches its failure.
    [Fact]
    public void OpenKeyAndEveryProtectionQueryAreRefused()
    {
        var key = new Taldelor.Key.Key();
        var open = Assert.Throws<NullReferenceException>(() => key.OpenKey(null, "user", "program", 2024, "1.0", new Mapper()));
        Assert.Contains("CommonConfig.GetKeyLocation", open.StackTrace);

        foreach (Action query in new Action[]
        {
            () => key.IsProtectionAvailable(1),
            () => key.IsProtectionAvailableEx(1),
            () => key.AreProtectionsAvailable(new[] { 1 }),
            () => key.AreProtectionsAvailableEx(new[] { 1 }),
        })
            Assert.Contains("LogService.LogError", Assert.Throws<NullReferenceException>(query).StackTrace);

        // Without an opened backend these reach no licence at all, and closing has nothing to do.
        Assert.Throws<NullReferenceException>(() => key.IsTableAvailable("table"));
        Assert.Throws<NullReferenceException>(() => key.IsCommandAvailable("command", null));
        Assert.Throws<NullReferenceException>(() => key.IsCustomAvailable("custom"));
        Assert.Throws<NullReferenceException>(() => key.VerifyKey());
        key.CloseKey("program");
    }

    // No dongle is attached: the dongle backend is refused when it opens the key, and the refusal's
    // message table (hidden strings) cannot even be built.
    [Fact]
    public void DongleBackendIsRefused()
    {
        var error = Assert.Throws<TypeInitializationException>(() => new Licensing2.KeyMapping());
        Assert.Contains("LicenseFile.CheckDriver", error.StackTrace);
        Assert.Equal("Taldelor.Key.Utilities.CommonStrings", error.TypeName);
    }
}
