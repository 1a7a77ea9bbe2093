/*
 * Checks the licensing wrapper TcLicensing when no protection runtime answers. Handle requests,
 * releases and symmetric crypto report failure through result objects rather than exceptions.
 * Start-up patching still runs to its end.
 */
using com.wibu.cps.Runtime;
using Valdano.Licensing;
using Valdano.Licensing.Base;
using Xunit;

namespace Program.Tests.com;

public class LicensingTests
{
    [Fact]
    public void HandleForLicenceItemIsRefusedWithoutCodeMeter()
    {
        var item = new TcLicenseItem { ProductCode = 13 };

        var result = TcLicensing.GetHandleForUserDefinedText(item);

        Assert.False(result.Status);
        Assert.NotEqual(0U, result.ErrorCode);
        Assert.NotEmpty(result.ErrorMessage);
        // A refused request leaves HandleId 0; no handles are listed, handle 0 has empty text and
        // the pay-per-use counter reads 0.
        Assert.Equal(0U, result.HandleId);
        Assert.Empty(TcLicensing.GetAllHandles());
        Assert.Equal(string.Empty, TcLicensing.GetUserDefinedTextForHandle(result.HandleId));
        Assert.Equal(0U, TcLicensing.GetPayPerUseCounter(item, "127.0.0.1"));
    }

    [Fact]
    public void ReleaseOfAHandleNotHeldFailsAndReleaseAllHasNothingToRelease()
    {
        var result = TcLicensing.ReleaseLicense(1U);

        Assert.False(result.Status);
        Assert.NotEqual(0U, result.ErrorCode);
        // Releasing handle 1 fails with a nonzero code, while releasing all succeeds with nothing
        // held.
        Assert.True(TcLicensing.ReleaseAllHandles().Status);
    }

    [Fact]
    public void SymmetricCryptoReportsFailureWithoutKey()
    {
        var encrypted = TcLicensing.EncryptSymmetric("plain");
        var decrypted = TcLicensing.DecryptSymmetric("cGxhaW4=");

        Assert.False(encrypted.Status);
        Assert.Null(encrypted.DataString);
        Assert.Equal("Action not allowed.", encrypted.ErrorMessage);
        Assert.False(decrypted.Status);
        Assert.Null(decrypted.DataString);
    }

    [Fact]
    public void StartUpRunsToItsEndWithoutTheProtectionRuntime()
    {
        TargetFrameworkPatcher.Initialize();
        var monoApi = MonoRuntimeLocator.CreateApiBinding();

        // No runtime is found, so the binding reports unavailable and a zero compile-method
        // pointer, yet TargetFrameworkName is set after Initialize.
        Assert.False(monoApi.IsAvailable());
        Assert.Equal(IntPtr.Zero, monoApi.GetCompileMethod());
        Assert.False(string.IsNullOrEmpty(AppContext.TargetFrameworkName));
    }
}
