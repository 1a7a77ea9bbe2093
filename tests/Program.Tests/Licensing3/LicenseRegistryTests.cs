using Licensing;
using Xunit;

namespace Program.Tests.Licensing3;

public class LicenseRegistryTests
{
    private static LicenseRegistry Registry()
    {
        var registry = new LicenseRegistry();
        registry.AddModule(new LicenseInfo { ModuleId = 5, DependentModules = new List<int> { 7, 662 } });
        return registry;
    }

    // A module's dependents are allowed, not the module itself. A denied protection string gives
    // the all-zero code; a granted one would be written with the hidden '0'/'1' characters, which
    // stay empty here.
    [Fact]
    public void ProtectionGrammarGrantsOnlyAllowedModules()
    {
        var registry = Registry();
        Assert.True(registry.IsModuleAllowed(7));
        Assert.False(registry.IsModuleAllowed(5));
        Assert.Equal(LicenseRegistry.NoAccessCode, registry.GetProtection("9+7(11),3(1)", true, null));
        Assert.Equal(string.Empty, registry.GetProtection("9,7(101)", true, null));
        Assert.Equal("0", registry.GetProtection("9(1)", false, null));
    }

    // Enabled allows every module except the unrestricted services, which must be granted.
    [Fact]
    public void EnabledAllowsAllButUnrestrictedServices()
    {
        var registry = new LicenseRegistry();
        registry.SetEnabled(true);
        Assert.True(registry.IsModuleAllowed(12345));
        Assert.False(registry.IsModuleAllowed(662));
        Assert.True(Registry().IsModuleAllowed(662));
    }

    [Fact]
    public void RegistriesCompareByModulesCountsAndDependents()
    {
        Assert.True(Registry().IsSameAs(Registry()));
        var other = Registry();
        other.AddModule(new LicenseInfo { ModuleId = 6, DependentModules = new List<int>() });
        Assert.False(Registry().IsSameAs(other));
        Assert.False(other.IsSameAs(Registry()));
    }

    // Modules 22 and 45 are never counted; the count stays within 0 and MaxCount.
    [Fact]
    public void CountsAreClampedAndSomeModulesUncounted()
    {
        var counted = new LicenseInfo { ModuleId = 3, MaxCount = 1, CurrentCount = 1 };
        counted.IncrementCount();
        Assert.Equal(1, counted.CurrentCount);
        counted.DecrementCount();
        counted.DecrementCount();
        Assert.Equal(0, counted.CurrentCount);
        var special = new LicenseInfo { ModuleId = 22, MaxCount = 1, CurrentCount = 1 };
        special.DecrementCount();
        Assert.Equal(1, special.CurrentCount);
        Assert.False(special.IsCountable());
    }

    [Theory]
    [InlineData(980, 720)]
    [InlineData(960, 1997)]
    [InlineData(512, 8)]
    [InlineData(513, 7)]
    [InlineData(514, 105)]
    [InlineData(503, 9)]
    [InlineData(2000, -1)]
    public void ScanCodesMap(int code, int expected)
    {
        Assert.Equal(expected, ScanCodeTable.MapScanCode(code));
    }
}
