/*
 * Runs the built annotate-c program on paths in an empty temp folder and checks that it exits with
 * -1 and writes no output file.
 */
using Xunit;

namespace Program.Tests.annotatec;

public class AnnotateCTests
{
    [Fact]
    public void StartsAndReturnsMinusOneWithoutTheConverter()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var (exitCode, _) = BuiltProgram.Run("annotate-c.dll", Path.Combine(dir, "in.cxf"), Path.Combine(dir, "out.dat"), dir);
        Assert.Equal(255, exitCode); // -1 as a process exit code
        Assert.False(File.Exists(Path.Combine(dir, "out.dat")));
    }
}
