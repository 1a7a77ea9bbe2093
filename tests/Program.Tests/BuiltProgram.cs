using System.Diagnostics;

namespace Program.Tests;

/// <summary>A program built beside the tests, run as its own process</summary>
static class BuiltProgram
{
	/// <summary>Runs the program's dll with dotnet and gives its exit code and what it wrote.</summary>
	public static (int ExitCode, string Output) Run(string dll, params string[] args)
	{
		var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
		foreach (var arg in args)
			start.ArgumentList.Add(arg);
		using var process = Process.Start(start)!;
		var output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return (process.ExitCode, output);
	}
}
