using Taldelor.Key.Utilities;
using Xunit;

namespace Program.Tests.Licensing3;

public class ActivationTests
{
    // The fingerprint is read through WMI, which is Windows-only; activation reads a file under the
    // key location and answers "not activated" when that fails.
    [Fact]
    public void FingerprintNeedsWmiAndComputerIsNotActivated()
    {
        Assert.Throws<PlatformNotSupportedException>(() => CommonConfig.BuildFingerprint(false, false, true));
        var key = new Taldelor.Key.Key();
        Assert.Throws<PlatformNotSupportedException>(() => key.GetRandomString());
        Assert.False(key.IsComputerActivated);
    }
}
