/*
 * Checks licence registration through the library facade. With a fresh data folder, both the
 * serial and the form call fail with NoLicense, and the serial call's inner error names Flux.lock.
 * A blank data path gives NullArgument instead.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection("Flux engine")]
public class LibraryTests
{
    [Fact]
    public void LicenceRegistrationOpensTheDataFoldersLockAndIsRefused()
    {
        var data = DataFolder.New();

        var bySerial = Assert.Throws<APIException>(() => Library.RegisterLicense("S123-4567-89", "Ann", "ann@example.com"));
        var byForm = Assert.Throws<APIException>(() => Library.RegisterLicenseUI());

        Assert.Equal(EResult.NoLicense, bySerial.Code);
        Assert.Contains("Flux.lock", bySerial.InnerException!.Message);
        Assert.Equal(EResult.NoLicense, byForm.Code);
        Assert.True(Directory.Exists(Path.Combine(data, "System")));
    }

    [Fact]
    public void LicenceRegistrationWithoutADataPathIsANullArgument()
    {
        // A single space as the data path is treated like no path at all, so the call reports
        // NullArgument rather than NoLicense.
        Environment.SetEnvironmentVariable("FLUXSDK_DATA", " ");

        var e = Assert.Throws<APIException>(() => Library.RegisterLicense("S123-4567-89", null, null));

        Assert.Equal(EResult.NullArgument, e.Code);
    }
}
