/*
 * Tests plug-in hooks. WithPlugins copies this test assembly into the Plugins folder beside
 * Flux.API.dll, with a file that is no assembly, and runs Bricks.Init while capturing the console.
 * StampHook then logs its FX load and save calls to a static list, and GateHook fails at engine
 * start. Both tests are in the Flux engine collection because the plug-in folder and the brick
 * registry are shared.
 */
using System.Text;
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection("Flux engine")]
public class HookTests
{
    [Fact]
    public void PluginFXHookIsRegisteredAndKeepsItsEntryInTheSavedPart()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var file = Path.Combine(dir, "probe.fx");
        File.WriteAllText(file, """{"info":{"name":"HookProbe"}}""");
        // Calls is static and shared, so it is cleared before this test records anything.
        StampHook.Calls.Clear();

        var warnings = WithPlugins(() =>
        {
            // A [Brick] with no name is registered under its class name.
            Assert.Contains(Flux.Brick.Of(typeof(Flux.IFXHook)), a => a.Type == typeof(StampHook) && a.Moniker == "StampHook");
            Assert.True(Flux.Brick.Sealed);
            var part = Part.Load(file);
            part.SaveFX(file);
            // The second load sees the "stamp" entry written on save, so "loading QA" comes before
            // "loaded".
            Part.Load(file);
        });

        // The scan writes a warning naming the file it could not load.
        Assert.Contains("Broken.dll", warnings);
        Assert.Equal(["loaded", "saving", "saved", "loading QA", "loaded"], StampHook.Calls);
        Assert.Contains("\"extra\"", File.ReadAllText(file));
    }

    [Fact]
    public void PluginAppHookFailureIsReportedAtEngineStart()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;

        // Init runs the app hooks, and GateHook's failure message ends up in OutLog as an Error.
        WithPlugins(() => Flux.FX.Init(ELib.SDK, dir));

        Assert.Contains(Flux.FX.OutLog.ToArray(), a => a == (EOut.Error, "gate closed"));
    }

    /// <summary>
    /// Places this assembly as a plug-in (and a file that is no assembly) in Plugins beside
    /// Flux.API.dll, registers the bricks, runs the action and gives what the scan wrote.
    /// </summary>
    static string WithPlugins(Action action)
    {
        // The Plugins folder beside the assembly that defines Bricks.
        var plugins = Path.Combine(Path.GetDirectoryName(typeof(Bricks).Assembly.Location)!, "Plugins");
        Directory.CreateDirectory(plugins);
        // Copying this test assembly as a plug-in makes the scan find StampHook and GateHook. The
        // overwrite flag lets a later run copy it again.
        File.Copy(typeof(HookTests).Assembly.Location, Path.Combine(plugins, "Stamp.dll"), true);
        File.WriteAllText(Path.Combine(plugins, "Broken.dll"), "no assembly");
        var console = Console.Out;
        var output = new StringWriter();
        try
        {
            // Output is captured only while the scan runs, and the console is restored before the
            // action.
            Console.SetOut(output);
            Bricks.Init();
            Console.SetOut(console);
            action();
        }
        finally
        {
            // The finally block restores the console, calls Flux.Brick.Init again and deletes the
            // Plugins folder, even when the action throws.
            Console.SetOut(console);
            Flux.Brick.Init();
            Directory.Delete(plugins, true);
        }
        return output.ToString();
    }
}

/// <summary>A plug-in that stamps the parts named HookProbe (other tests' parts pass untouched).</summary>
[Brick]
public class StampHook : FXHook
{
    /// <summary>
    /// Filled in call order by the FX hooks. Only HookProbe parts are recorded.
    /// </summary>
    public static readonly List<string> Calls = [];

    public override void OnFXLoading(Part part, IReadOnlyDictionary<string, byte[]> data)
    {
        if (data.TryGetValue("stamp", out var stamp))
            Calls.Add("loading " + Encoding.UTF8.GetString(stamp));
    }

    public override void OnFXLoaded(Part part)
    {
        // Filtering by name keeps parts from other tests in the same process out of Calls.
        if (part.Info.Name == "HookProbe")
            Calls.Add("loaded");
    }

    public override void OnFXSaving(Part part, Dictionary<string, byte[]> data)
    {
        if (part.Info.Name != "HookProbe")
            return;
        // The UTF-8 bytes of "QA", which OnFXLoading turns back into "loading QA".
        data["stamp"] = "QA"u8.ToArray();
        Calls.Add("saving");
    }

    public override void OnFXSaved(Part part)
    {
        if (part.Info.Name == "HookProbe")
            Calls.Add("saved");
    }
}

[Brick("gate")]
public class GateHook : AppHook
{
    public override EStatus OnAppStart(out string? error)
    {
        // Always fails, with this message.
        error = "gate closed";
        return EStatus.Failure;
    }
}
