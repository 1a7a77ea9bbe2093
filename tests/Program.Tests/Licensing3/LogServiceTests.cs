using KeyUtilities;
using Xunit;

namespace Program.Tests.Licensing3;

public class LogServiceTests
{
    // The log folder is under the key location, which is not found here, so nothing is written.
    // A failed write releases its lock: a write from another thread fails the same way instead of
    // waiting for ever.
    [Fact]
    public void LogsStopAtTheKeyLocationAndReleaseTheirLocks()
    {
        Assert.Contains("CommonConfig.GetKeyLocation", Assert.Throws<NullReferenceException>(() => LogService.LogInformation("information")).StackTrace);
        Assert.Contains("CommonConfig.GetKeyLocation", Assert.Throws<NullReferenceException>(() => LogService.LogError("error", "message")).StackTrace);

        var other = Task.Run(() => new[]
        {
            Record.Exception(() => LogService.LogInformation("information")),
            Record.Exception(() => LogService.LogError("error", "message")),
        });
        Assert.True(other.Wait(TimeSpan.FromSeconds(30)));
        Assert.All(other.Result, error => Assert.IsType<NullReferenceException>(error));
    }
}
