// Stand-in for the CAM engine (Flux) host: the application statics (FX, BA, Hub, Permit, ...),
// call-back hooks and the plug-in registry. No host program runs here: paths come from
// FLUXSDK_DATA / FLUXSDK_WAD, licence checks always answer "no licence".
using System.IO;
using System.IO.Compression;
using System.Text.Json;
using Flux.API;

namespace Flux;

/// <summary>A plug-in's hook on part files: the engine calls it when a part is loaded, saved or coded.</summary>
public interface IFXHook : IHook
{
	void OnCodeGenerated(Part part, string type, string path);
	void OnFXLoaded(Part part);
	void OnFXLoading(Part part, IReadOnlyDictionary<string, byte[]> data);
	void OnFXSaved(Part part);
	void OnFXSaving(Part part, Dictionary<string, byte[]> data);
}

/// <summary>A plug-in's hook on the application: the engine calls it at start and at exit.</summary>
public interface IAppHook : IHook
{
	enum EStatus { Success, Failure, SilentFailure }
	EStatus OnAppStart(out string? error);
	void OnAppExit();
}

public enum ECmd { SetPrimaryScreen, CloseEditor }

public enum EFlavor { Unset, NoReverse }

/// <summary>Language of the engine's texts.</summary>
public class EnvSettings
{
	public ELanguage Language { get; set; } = ELanguage.EN;
}

public class FoldAppSettings
{
	public bool AdditionalCenterPad { get; set; }
}

public class AppSettings
{
	public FoldAppSettings Fold { get; } = new();
}

/// <summary>
/// The engine's application statics. Folders come from FLUXSDK_DATA / FLUXSDK_WAD; there is no
/// host application, so commands, editors and messages go nowhere but to the output printer.
/// </summary>
public static class FX
{
	public static string DataDir => Environment.GetEnvironmentVariable("FLUXSDK_DATA") ?? "";
	public static string WadDir => Environment.GetEnvironmentVariable("FLUXSDK_WAD") ?? "";
	/// <summary>Build number of this stand-in engine.</summary>
	public const int BuildNo = 108;
	public static string Version => $"1.0.{BuildNo}";
	public static bool IsApi { get; set; }
	public static bool IsFluxSDK { get; set; }
	public static bool Started { get; private set; }
	public static bool Simulating { get; set; }
	public static bool UseSingleThreadInNesting { get; set; }
	public static string UserName { get; set; } = Environment.UserName;
	public static string DefaultMachine { get; set; }
	public static EUnit DefaultUnit { get; set; } = EUnit.MM;
	public static EnvSettings Env { get; } = new();
	public static IOSettings IO { get; } = new();
	public static AppSettings Settings { get; } = new();
	public static event Action LanguageChanged;
	/// <summary>Lines written through Out, in order.</summary>
	public static List<(EOut, string)> OutLog { get; } = new();
	/// <summary>Each Out as given (severity, format, arguments), for the API's output printer.</summary>
	public static event Action<EOut, string, object[]> Printed;

	/// <summary>
	/// Starts the engine on the data folder and starts the plug-ins' app hooks, which are told again at
	/// the process's exit (the host has nothing else to start here).
	/// </summary>
	public static void Init(ELib flags, string datapath)
	{
		if (!datapath.IsBlank()) Environment.SetEnvironmentVariable("FLUXSDK_DATA", datapath);
		// A plug-in that fails its start stops the engine's start; only a Failure is reported.
		foreach (var hook in Brick.All<IAppHook>())
		{
			var status = hook.OnAppStart(out var error);
			if (status == IAppHook.EStatus.Success) continue;
			if (status == IAppHook.EStatus.Failure) Out(EOut.Error, "{0}", error);
			return;
		}
		if (!Started) AppDomain.CurrentDomain.ProcessExit += (s, e) => { foreach (var hook in Brick.All<IAppHook>()) hook.OnAppExit(); };
		Started = true;
	}

	public static void SetLanguage(ELanguage lang) => Env.Language = lang;
	public static void FireLanguageChanged() => LanguageChanged?.Invoke();

	/// <summary>
	/// Writes the IO settings to <data>/System/io.json, and the language, UI unit and user name to
	/// <data>/System/env.json; ReloadConfig reads both back.
	/// </summary>
	public static void SaveSettings()
	{
		IO.Save();
		File.WriteAllText(EnvFileName, JsonSerializer.Serialize(new EnvFile(Env.Language, Hub.GetUIUnit(), UserName)));
	}

	public static void ReloadConfig()
	{
		IO.Load();
		if (!File.Exists(EnvFileName)) return;
		var env = JsonSerializer.Deserialize<EnvFile>(File.ReadAllText(EnvFileName));
		Env.Language = env.Language;
		Hub.SetUIUnit(env.UIUnit);
		UserName = env.UserName;
	}

	static string EnvFileName => Path.Combine(DataDir, "System", "env.json");
	record EnvFile(ELanguage Language, EUnit UIUnit, string UserName);

	public static Part LoadPart(string file, Part.EFXLoadFlags flags, Dictionary<string, object> extras = null)
	{
		var part = Part.Load(file) ?? throw new InvalidDataException(file);
		if (extras?.GetValueOrDefault("boostFormMeshes") is Dictionary<string, Flux.API.Mesh3> meshes) part.BoostMeshes = meshes.Values.ToArray();
		return part;
	}

	/// <summary>Null when the file is missing or is no part file.</summary>
	public static Part TryLoadPart(string file)
	{
		try { return file.IsFile() ? Part.Load(file) : null; }
		catch (Exception) { return null; }
	}

	/// <summary>Blank names and names with characters a path cannot hold are invalid.</summary>
	public static bool IsFilenameValid(string name, bool mustBeRooted)
		=> !name.IsBlank() && name.IndexOfAny(Path.GetInvalidPathChars()) < 0 && (!mustBeRooted || Path.IsPathRooted(name));

	/// <summary>Replaces $Machine / $MCID and $PARTNAME by the values given.</summary>
	public static string ExpandPath(string path, string machineId, string partName)
		=> path.Replace("$Machine", machineId).Replace("$MCID", machineId).Replace("$PARTNAME", partName);

	public static void Out(EOut severity, string format, params object[] args)
	{
		var text = string.Format(format, args);
		lock (OutLog) OutLog.Add((severity, text));
		Console.Error.WriteLine($"{severity}: {text}");
		Printed?.Invoke(severity, format, args);
	}

	public static void Out(EOut severity, int idFormat, string args) => Out(severity, "{0} {1}", idFormat.XL(), args);

	/// <summary>Markers shown by the host's views; kept per folder.</summary>
	public static Dictionary<string, bool> Markers { get; } = new();
	public static void SetMarker(string dir, bool on) => Markers[dir] = on;

	/// <summary>Host commands are recorded; there is no host to run them beyond closing an editor.</summary>
	public static List<(ECmd, object[])> Commands { get; } = new();
	public static void IssueCmd(ECmd cmd, params object[] args)
	{
		Commands.Add((cmd, args));
		if (cmd == ECmd.CloseEditor) Hub.CloseEditor(args[0]);
	}

	/// <summary>
	/// Runs a console program without a window and waits for it; code is its exit code. A .exe that
	/// is built as a .dll beside it is run through dotnet. Exit statuses are 8 bits outside
	/// Windows, so they are read back as signed (a return of -1 arrives as 255).
	/// </summary>
	public static void RunHiddenCommandLineApp(string exe, string args, out int code, string cwd = null)
	{
		var psi = new System.Diagnostics.ProcessStartInfo(exe, args) { UseShellExecute = false, CreateNoWindow = true, WorkingDirectory = cwd ?? "" };
		if (exe.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) && !File.Exists(exe) && File.Exists(Path.ChangeExtension(exe, ".dll")))
			psi = new("dotnet", $"\"{Path.ChangeExtension(exe, ".dll")}\" {args}") { UseShellExecute = false, CreateNoWindow = true, WorkingDirectory = cwd ?? "" };
		using var p = System.Diagnostics.Process.Start(psi);
		p.WaitForExit();
		code = OperatingSystem.IsWindows() ? p.ExitCode : (sbyte)p.ExitCode;
	}
}

/// <summary>
/// The engine's base services: files by prefixed name ("wad:" models folder, "mc:" machines in
/// the data folder, "data:" data folder), the main window and dialogs (none here).
/// </summary>
public static class BA
{
	public static bool Testing { get; set; }
	public static bool DeveloperMC { get; set; }
	public static double DPIScale { get; set; } = 1;
	public static Color32 ScreenBgrd { get; set; } = Color32.White;
	public static Bound2 RCMain { get; set; }
	public static Action<string> FatalMessage { get; set; }
	public static string BoostCmd { get; set; }
	public static System.Windows.Window MainWin => null;

	public static string Resolve(string name)
	{
		if (name.StartsWith("wad:")) return Path.Combine(FX.WadDir, name[4..]);
		if (name.StartsWith("mc:")) return Path.Combine(FX.DataDir, "Machine", name[3..]);
		if (name.StartsWith("data:")) return Path.Combine(FX.DataDir, name[5..]);
		return name;
	}

	/// <summary>Null when the file does not exist.</summary>
	public static Stream OpenRead(string name)
	{
		var path = Resolve(name);
		return File.Exists(path) ? File.OpenRead(path) : null;
	}

	public static Stream OpenWrite(string name)
	{
		var path = Resolve(name);
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		return File.Create(path);
	}

	public static void DeleteFile(string name) { var p = Resolve(name); if (File.Exists(p)) File.Delete(p); }

	/// <summary>A file beside the engine's assembly.</summary>
	public static string GetLocalFile(string name) => Path.Combine(AppContext.BaseDirectory, name);

	/// <summary>No window host: a dialog is never shown, so it never returns OK.</summary>
	public static bool RunDialog(object dialog) => false;
}

/// <summary>
/// The engine's hub of call-backs and events between the host and the API layer.
/// </summary>
public static class Hub
{
	public static Func<object, object> APIWrapper { get; set; }
	public static Func<string, string> MCBtoTXT { get; set; }
	public static Func<object, int, string> GetPrintable { get; set; }
	public static Func<object, string, object> GenerateNC { get; set; }
	public static System.Reflection.Assembly APIAssembly { get; set; }

	public static event EventHandler SelectionChanged;
	public static event Action ConfigChanged;
	public static event Action<object, ETrigger> TriggerExternal;
	public static event EventHandler SettingsProfileSaved;
	public static event EventHandler SettingsProfileDeleted;
	public static event EventHandler EditorClosed;
	public static event EventHandler EditorActivated;

	public static void FireSelectionChanged(object sender) => SelectionChanged?.Invoke(sender, EventArgs.Empty);
	public static void FireConfigChanged() => ConfigChanged?.Invoke();
	public static void FireTrigger(object o, ETrigger trigger) => TriggerExternal?.Invoke(o, trigger);

	static EUnit sUIUnit = EUnit.MM;
	public static EUnit GetUIUnit() => sUIUnit;
	public static void SetUIUnit(EUnit unit) => sUIUnit = unit;

	/// <summary>Objects opened in an editor; there is no editor window here.</summary>
	public static List<object> Edited { get; } = new();
	public static void Edit(object obj) { Edited.Add(obj); EditorActivated?.Invoke(obj, EventArgs.Empty); }
	public static void CloseEditor(object obj) { if (Edited.Remove(obj)) EditorClosed?.Invoke(obj, EventArgs.Empty); }
	public static bool ConfigureMachine(string machineId, EventHandler onSourceInitialized) => false;
}

/// <summary>The selection of the host's views.</summary>
public static class BHub
{
	static object sSelection;
	public static object Selection { get => sSelection; set { sSelection = value; Hub.FireSelectionChanged(value); } }
}

/// <summary>Licence permits. No licence is present in this stand-in: every check answers no.</summary>
public static class Permit
{
	public static bool Valid => false;
	public static bool BendTSO => false;
	public static EFlavor Flavor => Enum.TryParse<EFlavor>(Environment.GetEnvironmentVariable("FLUXAPI_FLAVOR"), out var f) ? f : EFlavor.Unset;
	/// <summary>No dongle: no WIBU code for any machine.</summary>
	public static string GetWibu(int machineID) => null;
}

public static class KeyNotify
{
	public static bool IsDisabled { get; set; }
}

public class Report
{
	public static Report Current { get; set; }
	public string Filename { get; set; }
}

public static class Experimental
{
	public static bool DisableBricks { get; set; }
}

/// <summary>The engine's settings editor (a WPF dialog of the host); never shown here.</summary>
public static class SheafEdit
{
	public enum EPreset { All, Machine }
	public static bool Run(EPreset preset, object target) => BA.RunDialog(target);
}

/// <summary>
/// Copies the engine configuration (the data folder's files) as one zip, for sync between hosts.
/// The revision counts the configurations set.
/// </summary>
public static class ConfigSync
{
	public static ulong Revision { get; private set; }

	/// <summary>The data folder as a zip (the whole folder: revisions are not tracked per file).</summary>
	public static byte[] Get(uint incrementalStartRevision)
	{
		var ms = new MemoryStream();
		using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			if (Directory.Exists(FX.DataDir))
				foreach (var f in Directory.GetFiles(FX.DataDir, "*", SearchOption.AllDirectories))
					zip.CreateEntryFromFile(f, Path.GetRelativePath(FX.DataDir, f));
		return ms.ToArray();
	}

	public static void Set(byte[] data, bool fullReset)
	{
		if (fullReset && Directory.Exists(FX.DataDir)) Directory.Delete(FX.DataDir, true);
		Directory.CreateDirectory(FX.DataDir);
		using var zip = new ZipArchive(new MemoryStream(data));
		zip.ExtractToDirectory(FX.DataDir, true);
		Revision++;
		Hub.FireConfigChanged();
	}
}

/// <summary>
/// The engine's object notation ("curl"). This stand-in writes and reads it as JSON: objects come
/// back as dictionaries, arrays as lists, numbers as doubles.
/// </summary>
public static class AuCurl
{
	public static void Save(object obj, string file) { using var w = new StreamWriter(file); Save(obj, w); }
	public static void Save(object obj, TextWriter tw) => tw.Write(System.Text.Json.JsonSerializer.Serialize(obj, new System.Text.Json.JsonSerializerOptions { WriteIndented = true }));
	public static object Load(string file) { using var s = File.OpenRead(file); return Load(s); }
	public static object Load(Stream stm) => ToObject(System.Text.Json.Nodes.JsonNode.Parse(stm));

	static object ToObject(System.Text.Json.Nodes.JsonNode n) => n switch
	{
		System.Text.Json.Nodes.JsonObject o => o.ToDictionary(a => a.Key, a => ToObject(a.Value)),
		System.Text.Json.Nodes.JsonArray a => a.Select(ToObject).ToList(),
		System.Text.Json.Nodes.JsonValue v when v.TryGetValue<double>(out var d) => d,
		System.Text.Json.Nodes.JsonValue v when v.TryGetValue<bool>(out var b) => b,
		null => null,
		_ => n.ToString(),
	};
}

/// <summary>A plug-in hook interface; plug-in classes implement interfaces derived from it.</summary>
public interface IHook
{
}

/// <summary>The engine's registry of plug-in classes ("bricks") by hook interface.</summary>
public static partial class Brick
{
	public record Entry(Type Hook, string Moniker, int Priority, Type Type, bool Singleton);
	static readonly List<Entry> sEntries = new();
	public static bool Sealed { get; private set; }
	public static void Init() { lock (sEntries) sEntries.Clear(); lock (sInstances) sInstances.Clear(); Sealed = false; }
	public static void Add(Type hook, string moniker, int priority, Type type, bool singleton)
	{
		if (Sealed) throw new InvalidOperationException("Brick registry is sealed");
		lock (sEntries) sEntries.Add(new(hook, moniker, priority, type, singleton));
	}
	public static void Seal() => Sealed = true;
	/// <summary>Registered classes of a hook, highest priority first (a copy: parts load on other threads while plug-ins register).</summary>
	public static IEnumerable<Entry> Of(Type hook) { lock (sEntries) return sEntries.Where(a => a.Hook == hook).OrderByDescending(a => a.Priority).ToList(); }
}

/// <summary>An ini file: sections of key = value lines, written back on Dispose when changed.</summary>
public class IniFile : IDisposable
{
	readonly string mFile;
	readonly Dictionary<string, IniSection> mSections = new(StringComparer.OrdinalIgnoreCase);
	internal bool Changed;

	public IniFile(string file, string defaults)
	{
		mFile = file;
		var lines = File.Exists(file) ? File.ReadAllLines(file) : (defaults ?? "").Split('\n');
		IniSection sec = this[""];
		foreach (var raw in lines)
		{
			var l = raw.Trim();
			if (l.StartsWith('[') && l.EndsWith(']')) sec = this[l[1..^1]];
			else if (l.Contains('=') && !l.StartsWith(';')) sec.Values[l[..l.IndexOf('=')].Trim()] = l[(l.IndexOf('=') + 1)..].Trim();
		}
		Changed = false;
	}

	public IniSection this[string name] => mSections.TryGetValue(name, out var s) ? s : mSections[name] = new IniSection(this);

	public void Dispose()
	{
		if (!Changed) return;
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(mFile)));
		using var w = new StreamWriter(mFile);
		foreach (var (name, sec) in mSections.Where(a => a.Value.Values.Count > 0))
		{
			if (name != "") w.WriteLine($"[{name}]");
			foreach (var (k, v) in sec.Values) w.WriteLine($"{k}={v}");
		}
	}
}

public class IniSection
{
	readonly IniFile mFile;
	internal IniSection(IniFile file) { mFile = file; }
	public Dictionary<string, string> Values { get; } = new(StringComparer.OrdinalIgnoreCase);
	public IniSection Set(string key, object value)
	{
		Values[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		mFile.Changed = true;
		return this;
	}
	public string Get(string key, string fallback) => Values.TryGetValue(key, out var v) ? v : fallback;
	public double Get(string key, double fallback) => Values.TryGetValue(key, out var v) ? v.ToDouble() : fallback;
}

/// <summary>Helpers of the engine's toolkit.</summary>
public static class MiscExtensions
{
	public static bool EQ(this double a, double b) => Math.Abs(a - b) < 1e-6;
	/// <summary>
	/// The engine's text of an id in the current language. The engine's text tables are not part
	/// of this stand-in, so the text is the id itself.
	/// </summary>
	public static string XL(this int id) => $"#{id}";
	public static string XL(this Enum e) => e.ToString();
	/// <summary>The single flags set in the value.</summary>
	public static IEnumerable<ECutStatus> Split(this ECutStatus s) => Enum.GetValues<ECutStatus>().Where(a => a != 0 && (s & a) == a);
	/// <summary>The text in every language; the engine's text tables are not part of this stand-in, so the name in each.</summary>
	public static Dictionary<ELanguage, string> AllTranslations(this Enum e) => AllTranslations(e.ToString());
	public static Dictionary<ELanguage, string> AllTranslations(this string text) => Enum.GetValues<ELanguage>().Where(a => a != ELanguage.Unk).ToDictionary(a => a, a => text);
}

public static class IntExtensions
{
	public static IEnumerable<int> Generate(int n) => Enumerable.Range(0, n);
	public static int Clamp(int n, int min, int max) => Math.Clamp(n, min, max);
}

public static class DoubleExtensions
{
	public static double Round(double d, int decimals) => Math.Round(d, decimals);
}

public static class FloatExtensions
{
	public static string ToS(float f, int decimals) => Ext.ToS(f, decimals);
}
