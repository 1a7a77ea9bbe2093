using System.Diagnostics;
using Xunit;

namespace Program.Tests.annotatec;

public class AnnotateCTests
{
    [Fact]
    public void StartsAndReturnsMinusOneWithoutTheConverter()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "annotate-c.dll"), Path.Combine(dir, "in.cxf"), Path.Combine(dir, "out.dat"), dir })
            start.ArgumentList.Add(arg);
        using var process = Process.Start(start)!;
        process.WaitForExit();
        Assert.Equal(255, process.ExitCode); // -1 as a process exit code
        Assert.False(File.Exists(Path.Combine(dir, "out.dat")));
    }
}
