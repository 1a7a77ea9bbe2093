/*
 * Tests the script facade Sys and Settings, plus script submission to a running application.
 * Sys.Selection turns API objects into engine objects in BHub.Selection and returns the same API
 * objects to the script. Editor events reach the script with the API part as sender, and Out
 * writes to FX.OutLog. ExpandPath fills placeholders from a dictionary. Boost materials and
 * settings persist in the data folder, and LanguageChanged fires only on a real change. The
 * submission tests create the named mutex and pipe that FluxApp looks for.
 */
using System.IO.Pipes;
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

/// <summary>
/// Shares the engine collection, so tests that set the static Sys and Settings state never run at
/// the same time as the nest tests.
/// </summary>
[Collection("Flux engine")]
public class ScriptFacadeTests
{
    [Fact]
    public void ScriptSeesTheSelectionAndEngineEventsAsAPIObjects()
    {
        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "bracket.fx");
        File.WriteAllText(file, """{"info":{"name":"Bracket"}}""");
        var part = Part.Load(file);
        var senders = new List<object>();
        EventHandler onEditor = (sender, e) => senders.Add(sender);
        Sys.EditorActivated += onEditor;
        Sys.EditorClosed += onEditor;
        try
        {
            // The engine side sees a Flux.Part at index 0, while reading Sys.Selection back gives
            // the same API part and string.
            Sys.Selection = new object[] { part, "note" };
            Sys.OpenEditor(part);
            Sys.CloseEditor(part);
            Flux.Hub.Edit(42);
            Sys.Out(EOut.Info, "nest {A} done");

            Assert.IsType<Flux.Part>(Assert.IsType<object[]>(Flux.BHub.Selection)[0]);
            Assert.Equal(new object[] { part, "note" }, Assert.IsType<object[]>(Sys.Selection));
            // Both editor events are raised with the API part the script passed, not an engine
            // object.
            Assert.Equal([part, part], senders);
            Assert.Contains(Flux.FX.OutLog.ToArray(), a => a == (EOut.Info, "nest {A} done"));
            // Each placeholder key is replaced by its value: $MCID becomes PB1 and $PARTNAME
            // becomes Bracket.
            Assert.Equal("/nc/PB1/Bracket.nc", Sys.ExpandPath("/nc/$MCID/$PARTNAME.nc", new() { ["$MCID"] = "PB1", ["$PARTNAME"] = "Bracket" }));

            // A value of the library's own type with no engine object inside passes through.
            Sys.Selection = EOut.Info;
            Assert.Equal(EOut.Info, Flux.BHub.Selection);
        }
        finally
        {
            Sys.EditorActivated -= onEditor;
            Sys.EditorClosed -= onEditor;
            // Clears the static selection so later tests do not start with this test's objects.
            Sys.Selection = null;
        }
    }

    [Fact]
    public void ASelectedNestJobReachesTheScriptAsAnAPINestJob()
    {
        var job = new NestJob("plates", new CutConfig("S235", 2, null, EFilm.None, ETreatment.None));
        try
        {
            Sys.Selection = job;

            // The engine holds a Flux.NestJob, and the script gets back an API job equal to the
            // one it set.
            Assert.IsType<Flux.NestJob>(Flux.BHub.Selection);
            Assert.Equal(job, Assert.IsType<NestJob>(Sys.Selection));
        }
        finally
        {
            Sys.Selection = null;
        }
    }

    [Fact]
    public void PathsNeedTheValuesOfTheirPlaceholdersAndAnEmptyBoostListKeepsTheLastOne()
    {
        var data = DataFolder.New();

        Sys.SetBoostMaterials(["St37", "AlMg3"]);
        // The empty list leaves the file as the previous call wrote it.
        Sys.SetBoostMaterials([]);

        Assert.Equal(["St37", "AlMg3"], File.ReadAllLines(Path.Combine(data, "Recent", "boost-materials.txt")));
        // A path with no placeholders comes back unchanged, even with a null dictionary.
        Assert.Equal("/nc/plain.nc", Sys.ExpandPath("/nc/plain.nc", null!));
        // Expanding $Machine asks for $MCID, and a blank value there throws ArgumentNullException
        // with ParamName $MCID.
        Assert.Equal("$MCID", Assert.Throws<ArgumentNullException>(() => Sys.ExpandPath("/nc/$Machine", new() { ["$MCID"] = " " })).ParamName);
        // A placeholder missing from the dictionary throws KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => Sys.ExpandPath("/nc/$PARTNAME.nc", new() { ["$MCID"] = "PB1" }));
    }

    [Fact]
    public void LanguageChangeIsAnnouncedOnlyWhenTheLanguageChanges()
    {
        var was = Settings.Language;
        // Picks whichever of DE and EN is not current, so the middle assignment is always a
        // change.
        var other = was == ELanguage.DE ? ELanguage.EN : ELanguage.DE;
        var changes = 0;
        Action count = () => changes++;
        Flux.FX.LanguageChanged += count;
        try
        {
            // Assigning the current language again raises nothing; only the two real switches
            // count, giving 2.
            Settings.Language = was;
            Settings.Language = other;
            Settings.Language = was;
        }
        finally
        {
            Flux.FX.LanguageChanged -= count;
        }

        Assert.Equal(2, changes);
    }

    [Fact]
    public void SavedSettingsAreReadBackFromTheDataFolder()
    {
        DataFolder.New();
        // Kept so the finally can restore the static settings for the tests that follow.
        var was = (Settings.Language, Settings.Unit, Settings.UserName, Settings.DXFUnit);
        try
        {
            (Settings.Language, Settings.Unit, Settings.UserName, Settings.DXFUnit) = (ELanguage.DE, EUnit.Inch, "ann", EUnit.Inch);
            Settings.Save();
            // A later process starts on other values and reads the saved ones from the data folder.
            (Settings.Language, Settings.Unit, Settings.UserName, Settings.DXFUnit) = (ELanguage.EN, EUnit.MM, "bob", EUnit.MM);
            // RefreshConfig reads the saved file, overwriting the values set just above.
            Settings.RefreshConfig();

            Assert.Equal((ELanguage.DE, EUnit.Inch, "ann", EUnit.Inch), (Settings.Language, Settings.Unit, Settings.UserName, Settings.DXFUnit));
        }
        finally
        {
            (Settings.Language, Settings.Unit, Settings.UserName, Settings.DXFUnit) = was;
        }
    }
}

public class ScriptSubmissionTests
{
    [Fact]
    public void ScriptFileReachesTheRunningApplication()
    {
        // FluxApp.IsRunning reads true while this named mutex exists; the script then travels
        // through the pipe of the same name.
        using var running = new Mutex(false, "meta-flux");
        using var host = new NamedPipeServerStream("meta-flux", PipeDirection.In);
        // Reading runs on another task because WaitForConnection blocks until SubmitScriptFile
        // connects.
        var received = Task.Run(() =>
        {
            host.WaitForConnection();
            return new StreamReader(host).ReadToEnd();
        });

        Assert.True(FluxApp.IsRunning);
        FluxApp.SubmitScriptFile("/jobs/nest-all.lua", 5000);

        Assert.True(received.Wait(5000));
        // The message is -script, the [<sep>] marker, then the script path.
        Assert.Equal("-script[<sep>]/jobs/nest-all.lua", received.Result);
    }

    [Fact]
    public void SubmissionTimesOutWhenNoApplicationListens()
    {
        // With no mutex held IsRunning is false, and submission throws TimeoutException once its
        // 200 limit passes.
        Assert.False(FluxApp.IsRunning);
        Assert.Throws<TimeoutException>(() => FluxApp.SubmitScriptFile("/jobs/nest-all.lua", 200));
    }
}
