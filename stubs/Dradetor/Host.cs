// Stands in for the planning core (host program with a database): its settings, data folder, text
// ids, states, licence (always "no licence"), engine bridges and helpers, as far as Dradetor.API calls them.
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using System.Text;
using Dradetor.API;

namespace Dradetor.Base
{
	public class AppSettings
	{
		public static void Init () { }
		public static string AppName { get; set; } = "";
		public static EApp AppID => Enum.TryParse<EApp> (AppName, true, out var id) ? id : EApp.Unknown;
		/// <summary>Set by Lib.Init for SDK clients</summary>
		public static bool IsSDK => Environment.GetEnvironmentVariable ("PRAXISSDKACTIVE") == "YES";
		public static string PraxisBuild => typeof (AppSettings).Assembly.GetName ().Version!.ToString ();
		public static string SchemaVersion => "1.0";
		public static int AgentID { get; set; }
		public static bool DeveloperMC => false;
		public static IFormatProvider InvariantFormat => CultureInfo.InvariantCulture;
		public static Action<EOut, string> OutPrinter { get; set; } = (k, s) => Console.WriteLine (s);
		public static void Out (EOut kind, string text) => OutPrinter (kind, text);
		/// <summary>No translation table is installed: every key stays untranslated</summary>
		public static string? Xlate (string key) => null;
		/// <summary>A file of the installation folder (beside the assemblies)</summary>
		public static string GetLocalFile (string name) => Path.Combine (AppContext.BaseDirectory, name.Replace ('\\', '/'));
		/// <summary>Installed applications as name=version entries</summary>
		public static string GetInstalledApps () => $"{AppName}={PraxisBuild}";
		/// <summary>Runs the program without a window; -1 when it cannot start</summary>
		public static int RunHiddenCommandLineApp (string exe, string args, out string output)
		{
			output = "";
			try
			{
				using var p = Process.Start (new ProcessStartInfo (exe, args) { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true })!;
				output = p.StandardOutput.ReadToEnd ();
				p.WaitForExit ();
				return p.ExitCode;
			}
			catch (Exception e)
			{
				output = e.Message;
				return -1;
			}
		}
	}
}

namespace Dradetor
{
	public class BA : Base.AppSettings { }

	public enum EApp { Unknown, Dradetor, API }
	public enum EOut { Info, Warn, Err }
	public enum ECmd { None }

	/// <summary>Document states</summary>
	public enum S : short { Unknown = 0, READY = 1006, Checking = 2001, Nesting = 2002, NEW = 3001, WAITING = 3002, OpenJob = 3004, OK = 4000, PartOK = 4001, ToolingOK = 4002, LayoutOK = 4003, Printed = 5005, RUNNING = 5006, CutError = 6001, COMPLETED = short.MaxValue }
	/// <summary>Error numbers, those of ErrorCode included</summary>
	public enum E : short { None = 0, SUCCESS = 0, MinError = 4000, MissingCondition = 4000, CAMMaterialMismatch = 4005, Process = 9001 }
	/// <summary>Status kinds, numbered as EStatus</summary>
	public enum St { Unknown = 0, Success = 1, GOOD = 1, Error = 2, Warning = 3 }

	/// <summary>Text ids</summary>
	public enum Str
	{
		Settings = 1, User, Password, PartName, Material, ActiveConfig, Feasible, FeasibilityCheck, AddinOptions, MaterialMapping,
		CustomFields, MiscSettings, Map, Unmap, PraxisMaterial, Mapping, ThicknessFudge, SaveAllConfigurations, AppendConfigName,
		ConfigSeparator, InvalidFilename, CustomFieldMapping, PraxisFields, CustomProperties, Value, FieldMapping, Logic, PartNotFound, RunFor_1,
	}
	/// <summary>Error text ids</summary>
	public enum EStr
	{
		BadErrorNumber = 1001, UserAlreadyExists, CantCreateUser, CantSaveUsers, DuplicateCustomer, CantCreateCustomer, CantSaveCustomers,
		CustomerNotFound, CantDeleteCustomer, CantRemoveCustomer, DuplicateMaterialName, DuplicateRawMaterialName, BadRawMaterial,
		RawMaterialMatlNotFound, RawMaterialNotFound,
	}

	/// <summary>No translation table is installed: a text is its id's name, then its arguments</summary>
	public static class XLator
	{
		public static string XL (Enum id, params object? [] args)
		{
			var text = id is Str s && !Enum.IsDefined (s) && Enum.IsDefined ((EStr)(int)s) ? ((EStr)(int)s).ToString () : id.ToString ();
			return args.Length == 0 ? text : text + ": " + string.Join (", ", args);
		}
		public static string XL (int id, params object? [] args) => XL ((Str)id, args);
	}

	public class DradetorException (string message) : Exception (message);

	/// <summary>Licence: there is none, so every question is answered "no"</summary>
	public static class Lic
	{
		public static bool Valid => false;
		public static bool IsAllowed (int id) => false;
		public static int Expiry => 0;
		public static bool Developer => false;
		public static bool Demo => false;
	}

	/// <summary>The core's session: data folder, windows, workflow</summary>
	public class PX
	{
		/// <summary>%PRAXIS_SIAMDIR%\Data</summary>
		public static string DataDir => Path.Combine (Environment.GetEnvironmentVariable ("PRAXIS_SIAMDIR") is { Length: > 0 } dir ? dir
			: Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Siam"), "Data");
		public static readonly Workflow Workflow = new ();
		public static void Init () => Init (false, false, false);
		/// <summary>Opens the database, creating it on first use</summary>
		public static void Init (bool a, bool b, bool c) => _ = Praxis.DatabaseSchema;
		public static int GetNextJobNumber () => DB.Query<int> ("SELECT IFNULL(MAX(JobNumber),0)+1 FROM Jobs");
		public static string NewPONumber (int jobnumber, int n) => $"{jobnumber}-{n}";
		public static bool IsFilenameValid (string name, bool path) =>
			!name.IsBlank () && name.IndexOfAny (path ? Path.GetInvalidPathChars () : [.. Path.GetInvalidFileNameChars (), '\\', ':', '*', '?', '"', '<', '>', '|']) < 0;
		public static string SanitizeFilename (string filename) =>
			string.Concat (filename.Select (c => IsFilenameValid (c.ToString (), false) ? c : '_'));
		public static string MCAMExe => Path.Combine (MCAM.Dir, "MCAM.exe");

		// Windows are kept as objects so nothing of WPF loads before a window is used.
		static object? sMainWin, sRCMain;
		static readonly List<Func<ECmd, object [], bool>> sCmdHandlers = [];
		public static System.Windows.Window? MainWin { get => (System.Windows.Window?)sMainWin; set => sMainWin = value; }
		public static System.Windows.Rect RCMain { get => (System.Windows.Rect)(sRCMain ?? System.Windows.Rect.Empty); set => sRCMain = value; }
		public static double ScreenWidth => System.Windows.SystemParameters.PrimaryScreenWidth;
		public static double ScreenHeight => System.Windows.SystemParameters.PrimaryScreenHeight;
		public static System.Windows.Window? TopWindow =>
			System.Windows.Application.Current?.Windows.OfType<System.Windows.Window> ().FirstOrDefault (x => x.IsActive) ?? MainWin;
		public static bool RunDialog (System.Windows.Window win) => win.ShowDialog () ?? false;
		public static void AddCmdHandler (Func<ECmd, object [], bool> fn) => sCmdHandlers.Add (fn);
		public static void RemoveHandler (Func<ECmd, object [], bool> fn) => sCmdHandlers.Remove (fn);
	}

	/// <summary>Bridge to the CAM engine</summary>
	public class FX
	{
		/// <summary>The engine needs no start-up here</summary>
		public static void Init () { }
		public static bool SuppressHoops { get; set; }
		public static string EXEPath => BA.GetLocalFile ("Flux.exe");
		/// <summary>The engine's machine models</summary>
		public static IReadOnlyList<MachineModel> GetMachines () => MachineModel.Get ("Flux");
	}

	/// <summary>A machine model of an engine's catalogue</summary>
	public class MachineModel : Row
	{
		public int Id => ID.Value;
		public string Name { get; set; } = "";
		public API.ETech Tech { get; set; }
		public API.EProcess Process { get; set; }
		public string NickName { get; set; } = "";
		public string Family { get; set; } = "";
		public string TableName { get; set; } = "";
		public string Table => TableName;
		public string Provider { get; set; } = "";
		internal static IReadOnlyList<MachineModel> Get (string provider) => DB.Fetch<MachineModel> ("Provider={0}", provider);
	}

	/// <summary>Bridge to the MetaCAM engine, which is not installed here</summary>
	public static class MCAM
	{
		public static MetaCAMLib.IaMetaCAM? Engine => null;
		public static int EngineID => BA.AgentID;
		public static string Dir => Path.Combine (PX.DataDir, "MCAM");
		public static bool IsReady => Engine is not null;
		public static IReadOnlyList<MachineModel> GetMachines () => MachineModel.Get ("MetaCAM");
	}

	public static class Praxis
	{
		public static string DatabaseSchema => DB.Query<string> ("SELECT Value FROM Info WHERE Key='Schema'");
		/// <summary>0 when the database has this build's schema, -1 when older, 1 when newer</summary>
		public static int CheckSchemaOK () => Math.Sign (Version.Parse (DatabaseSchema).CompareTo (Version.Parse (BA.SchemaVersion)));
		public static Machine InstallMachine (API.ETech tech, int id, string nickname, string brand, string table)
		{
			Machine mac = tech is API.ETech.Bend or API.ETech.Fold ? new BendMachine { NCExtension = ".nc" } : new CutMachine { NCExtension = ".nc" };
			mac.ID = id;
			mac.Name = nickname;
			mac.Brand = brand;
			mac.Tech = (ETech)tech;
			mac.Process = mac is BendMachine ? API.EProcess.Bending : API.EProcess.Cutting;
			Machine.Add (mac);
			return mac;
		}
		/// <summary>The machines become exactly these</summary>
		public static void SetMachines (IEnumerable<Machine> machines)
		{
			Machine.All.Clear ();
			Machine.All.AddRange (machines);
			Machine.SaveAll ();
		}
	}

	public static class EntityUtils
	{
		/// <summary>Layouts on the machine that are not completed</summary>
		public static bool HasActiveLayouts (Machine mac) =>
			DB.Query<long> ("SELECT COUNT(*) FROM Layouts WHERE MachineID={0} AND StateID<>{1}", mac.ID, S.COMPLETED) > 0;
	}

	public static class Hook
	{
		public static event Action? ConnectionRestored;
		public static Func<string, API.EReplace>? AskPartReplaceOrSkipFunc { get; set; }
	}

	public static class Hub
	{
		public static Action<string?>? TerminateApp { get; set; }
		public static IEnumerable<ReportMaker> GetReportMakers (Layout lyt, bool all) => [new ReportMaker ()];
		/// <summary>The outline of the part's flat or the layout's sheet, fitted into size</summary>
		public static Raster RenderToImage (Document doc, global::PX.Data.NPoint2 size)
		{
			var (w, h) = doc switch { Part p => (p.Size2D.X, p.Size2D.Y), Layout l => (l.Width, l.Height), _ => (0f, 0f) };
			var img = new Raster (size.X, size.Y);
			if (w > 0 && h > 0)
			{
				var k = Math.Min ((size.X - 9) / w, (size.Y - 9) / h);
				int x0 = (int)((size.X - w * k) / 2), y0 = (int)((size.Y - h * k) / 2);
				img.Box (x0, y0, x0 + (int)(w * k), y0 + (int)(h * k));
			}
			return img;
		}
		public static object? SetProgress (object? progress) => progress;
	}

	/// <summary>The plain text report of a layout</summary>
	public class ReportMaker
	{
		public string ReportType => "txt";
		public byte [] MakeReport (LytVM vm) => Encoding.UTF8.GetBytes (string.Join ("\n", vm.Fields ().Select (x => $"{x.Key}: {x.Value}")) + "\n");
	}

	/// <summary>A grey image, white until drawn on</summary>
	public class Raster (int width, int height)
	{
		readonly byte [] mPix = Enumerable.Repeat ((byte)255, width * height).ToArray ();
		public void Box (int x0, int y0, int x1, int y1)
		{
			for (int x = x0; x <= x1; x++) mPix [y0 * width + x] = mPix [y1 * width + x] = 0;
			for (int y = y0; y <= y1; y++) mPix [y * width + x0] = mPix [y * width + x1] = 0;
		}
		public byte [] ToPNG ()
		{
			var ms = new MemoryStream ();
			ms.Write ([137, 80, 78, 71, 13, 10, 26, 10]);
			void BE (uint v) => ms.Write ([(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v]);
			void Chunk (string type, byte [] data)
			{
				BE ((uint)data.Length);
				var td = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
				ms.Write (td);
				BE (Crc (td));
			}
			var hdr = new MemoryStream ();
			foreach (var v in new [] { width, height })
				hdr.Write ([(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v]);
			hdr.Write ([8, 0, 0, 0, 0]);
			Chunk ("IHDR", hdr.ToArray ());
			var raw = new MemoryStream ();
			using (var z = new ZLibStream (raw, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++)
				{
					z.WriteByte (0);
					z.Write (mPix, y * width, width);
				}
			Chunk ("IDAT", raw.ToArray ());
			Chunk ("IEND", []);
			return ms.ToArray ();
		}
		static uint Crc (byte [] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (var b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}

	public static class BConverters
	{
		static readonly DateTime sEpoch = new (2000, 1, 1);
		public static long Now => (long)(DateTime.Now - sEpoch).TotalSeconds;
		public static DateTime TSToDT (int ts) => sEpoch.AddSeconds (ts);
		public static DateTime DueToDT (int due) => sEpoch.AddDays (due);
		public static int DTToDue (DateTime dt) => (int)(dt.Date - sEpoch).TotalDays;
	}

	/// <summary>Runs a call of the core, giving its failures as APIException</summary>
	public static class Act
	{
		public static T Try<T> (Func<T> fn)
		{
			try
			{
				return fn ();
			}
			catch (DradetorException e)
			{
				throw new APIException (e);
			}
			catch (Exception e) when (e is not APIException)
			{
				throw new APIException (e.Message, e);
			}
		}
	}

	/// <summary>Disposable folder under the user's temp folder</summary>
	public class TmpDir : IDisposable
	{
		public string FullPath { get; } = Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "praxis", Guid.NewGuid ().ToString ("N"))).FullName;
		public static TmpDir New () => new ();
		public void Dispose () => FullPath.DeletePath ();
	}

	/// <summary>Sections of key=value lines</summary>
	public class INI (string file)
	{
		public Dictionary<string, string>? GetSection (string name)
		{
			Dictionary<string, string>? sect = null;
			string? cur = null;
			foreach (var line in file.IsFile () ? File.ReadAllLines (file) : [])
			{
				var l = line.Trim ();
				if (l.StartsWith ('[') && l.EndsWith (']'))
					cur = l [1..^1];
				else if (cur.EqualsIC (name) && l.IndexOf ('=') is > 0 and var i)
					(sect ??= []) [l [..i]] = l [(i + 1)..];
				else if (cur.EqualsIC (name))
					sect ??= [];
			}
			return sect;
		}
	}

	/// <summary>The core's job import</summary>
	public static class NewJob
	{
		public readonly record struct CSVResult (bool OK, Id ID);

		/// <summary>
		/// A CSV file with a header line and lines of Part,Qty,Material,Thickness,Width,Height becomes
		/// a job named after the file; parts missing from the database are added.
		/// </summary>
		public static CSVResult ImportJob (string file, EImportJob flags)
		{
			if (!file.IsFile ())
				throw new DradetorException ("File not found: " + file);
			var job = new Job { JobRef = Path.GetFileNameWithoutExtension (file), StateID = S.NEW, JobNumber = PX.GetNextJobNumber (), AuthorName = DB.UserName };
			job.Name = job.JobNumber + ".job";
			var inv = CultureInfo.InvariantCulture;
			foreach (var line in File.ReadAllLines (file).Skip (1).Where (x => !x.IsBlank ()))
			{
				var f = line.Split (',').Select (x => x.Trim ()).ToArray ();
				if (f.Length < 6 || !int.TryParse (f [1], out var qty) || !float.TryParse (f [3], inv, out var thk) ||
					!float.TryParse (f [4], inv, out var w) || !float.TryParse (f [5], inv, out var h))
				{
					if (flags.HasFlag (EImportJob.AbortOnError))
						return new (false, default);
					continue;
				}
				var part = DB.FetchOne<Part> (f [0]) ?? DB.MakePart (f [0], "");
				var rm = RawMaterial.Find (f [2]) is { } r && r.Thickness == thk ? r : Material.Find (f [2])?.RawMaterials.FirstOrDefault (x => x.Thickness == thk);
				(part.Material, part.RM, part.Thickness, part.Size2D, part.Size3D) = (rm?.Matl.Name ?? f [2], rm?.Name ?? "", thk, new (w, h), new (w, h, thk));
				DB.Save (part);
				job.Items.Add (new JobItem { PartID = part.ID, PartName = part.Name, Qty = qty, PONumber = PX.NewPONumber (job.JobNumber, job.Items.Count + 1), DueDate = BConverters.DTToDue (DateTime.Today) });
			}
			DB.Save (job);
			return new (true, job.ID);
		}
	}

	/// <summary>The engine process: checks parts against machines</summary>
	public static class PEngine
	{
		/// <summary>Logs in the default user when nobody is</summary>
		public static bool Login () => !DB.UserName.IsBlank () || DB.Login (User.DefaultLoginName, "");

		/// <summary>
		/// Checks the part on the machine and keeps the result as the part's tooling for it: a part
		/// needs a flat size and a thickness, and a cut part a raw material of the vault.
		/// </summary>
		public static (St, S, E) CheckForErrors (Part part, object? camobj, Machine mac)
		{
			part.LoadChildren ();
			var tooling = part.Toolings.FirstOrDefault (x => x.MachineID == mac.ID) ?? (mac is BendMachine ? new BendTooling () : new CutTooling ());
			var err = part.Size2D.X <= 0 || part.Size2D.Y <= 0 || part.Thickness <= 0 ? E.MissingCondition
					: mac is CutMachine && RawMaterial.Find (part.RM) is null ? E.CAMMaterialMismatch : E.None;
			(tooling.PartID, tooling.MachineID, tooling.ErrorCode) = (part.ID, mac.ID, err);
			(tooling.Status, tooling.StateID) = err == E.None ? (St.Success, S.ToolingOK) : (St.Error, S.CutError);
			if (tooling is CutTooling ct)
			{
				ct.CutLength = 2 * (part.Size2D.X + part.Size2D.Y);
				ct.PierceCount = 1;
				ct.EstimatedTime = ct.CutLength / 100;
				ct.LTTPage = PageMap.GetFor (mac.ID)?.Find (part.Material)?.Find (part.Thickness, part.RM)?.Page.Desc ?? "";
			}
			else if (tooling is BendTooling bt)
				(bt.Ops, bt.Setups, bt.Size2D, bt.Size3D) = (part.BendCount, part.BendCount > 0 ? 1 : 0, part.Size2D, part.Size3D);
			DB.Save (tooling);
			part.LoadChildren ();
			part.Feasible = part.Toolings.Any (x => x.StateID.IsOK ());
			DB.Save (part);
			return (tooling.Status, tooling.StateID, err);
		}

		/// <summary>Checks the part saved as fxpath on every machine; update hears the result</summary>
		public static PartFeasibility CheckPartFeasibility (string fxpath, Func<PartFeasibility, bool>? update = null)
		{
			var name = Path.GetFileNameWithoutExtension (fxpath);
			var part = DB.FetchOne<Part> (name) ?? DB.AddParts ([DB.MakePart (name, fxpath)]).First ();
			if (!fxpath.IsFile ())
				(part.StateID, part.ErrorCode) = (S.CutError, E.MissingCondition);
			else
				Machine.Available.ToList ().ForEach (m => CheckForErrors (part, null, m));
			var pf = new PartFeasibility (part);
			update?.Invoke (pf);
			return pf;
		}
	}

	public class PartFeasibility (Part part)
	{
		public Part Part => part;
		public bool Feasible => part.Feasible;
		public byte [] Thumbnail => DB.GetThumbnail (part);
		/// <summary>The NC file the machine's post writes beside the part</summary>
		public string GetOutput (Tooling tooling) =>
			Path.Combine (Path.GetDirectoryName (part.CADFile) ?? "", part.Name + ((Machine.Get (tooling.MachineID) as NCMachine)?.NCExtension ?? ".nc"));
	}

	/// <summary>Console output of the core</summary>
	public static class MConsole
	{
		public static void Print (EOut kind, string text) => (kind == EOut.Err ? Console.Error : Console.Out).WriteLine (text);
	}

	public static class StringExtensions
	{
		public static bool IsBlank (this string? s) => string.IsNullOrWhiteSpace (s);
		public static bool IsNotBlank (this string? s) => !string.IsNullOrWhiteSpace (s);
		public static bool EqualsIC (this string? a, string? b) => string.Equals (a, b, StringComparison.OrdinalIgnoreCase);
		public static bool StartsWithIC (this string s, string b) => s.StartsWith (b, StringComparison.OrdinalIgnoreCase);
		public static bool EndsWithIC (this string s, string b) => s.EndsWith (b, StringComparison.OrdinalIgnoreCase);
		public static bool ContainsIC (this string s, string b) => s.Contains (b, StringComparison.OrdinalIgnoreCase);
		public static bool IsDir (this string s) => Directory.Exists (s);
		public static bool IsFile (this string s) => File.Exists (s);
		public static void DeletePath (this string s)
		{
			if (s.IsDir ()) Directory.Delete (s, true);
			else if (s.IsFile ()) File.Delete (s);
		}
		public static string ChangePathExtn (this string s, string extn) => Path.ChangeExtension (s, extn);
		public static string GetNameWOExtn (this string s) => Path.GetFileNameWithoutExtension (s);
		public static IEnumerable<string> SplitCSV (this string s) => s.Split (',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
	}

	public static class BaseExtensions
	{
		public static bool IsBlank<T> (this IEnumerable<T>? e) => e is null || !e.Any ();
		public static bool IsNotBlank<T> (this IEnumerable<T>? e) => !e.IsBlank ();
		public static IEnumerable<T> NonNull<T> (this IEnumerable<T?> e) => e.Where (x => x is not null)!;
		public static void ForEach<T> (this IEnumerable<T> e, Action<T> fn)
		{
			foreach (var x in e.ToList ())
				fn (x);
		}
		/// <summary>Trimmed, non-blank, distinct ignoring case; null stays null</summary>
		public static string []? CleanupKeys (this IEnumerable<string>? keys) =>
			keys?.Select (x => x?.Trim ()).Where (x => !x.IsBlank ()).Distinct (StringComparer.OrdinalIgnoreCase).ToArray ()!;
		public static void TryGet<T> (this Dictionary<string, string> dict, string key, ref T value)
		{
			if (dict.TryGetValue (key, out var s))
				value = (T)Convert.ChangeType (s, typeof (T), CultureInfo.InvariantCulture);
		}
		public static bool IsNil (this Id id) => id.Value == 0;
		public static string ToS (this Guid g) => g.ToString ();
		public static string ToS (this float f, int digits) => Math.Round (f, digits).ToString (CultureInfo.InvariantCulture);
		public static string ToS (this Size3F s, int digits) => $"{s.X.ToS (digits)} x {s.Y.ToS (digits)} x {s.Z.ToS (digits)}";
		public static string ToSThk (this float f) => f.ToS (2);
		public static string XL (this Enum id) => XLator.XL (id);
		public static string XLTip (this T id) => XLator.XL (id);

		public static bool IsOK (this S s) => s is >= S.OK and < S.Printed or S.COMPLETED;
		public static bool IsError (this S s) => s is >= S.CutError and < S.COMPLETED;
		public static bool IsWorking (this S s) => s is >= S.Checking and < S.NEW;
		public static bool IsUQueue (this S s) => s is >= S.READY and < S.Checking or >= S.NEW and < S.OK;
		public static bool IsMQueue (this S s) => s is >= S.Printed and < S.CutError;
		public static bool IsOK (this EState s) => ((S)s).IsOK ();
		public static bool IsError (this EState s) => ((S)s).IsError ();
		public static bool IsWorking (this EState s) => ((S)s).IsWorking ();
		public static bool IsUQueue (this EState s) => ((S)s).IsUQueue ();
		public static bool IsMQueue (this EState s) => ((S)s).IsMQueue ();
		public static bool IsOK (this E e) => e == E.None;
		public static bool IsCutError (this E e) => e is >= E.MinError and < (E)5000;
	}
}

namespace Dradetor.Net
{
	public class Status (St st, S state, E err)
	{
		public EStatus Value => (EStatus)st;
		public EState State => (EState)state;
		public ErrorCode Error => (ErrorCode)err;
		public void Reset () => (st, state, err) = (St.Unknown, S.Unknown, E.None);
		public string ToS () => $"{State} {Error}";
		public override string ToString () => ToS ();
	}
}

namespace Dradetor.Core
{
	public enum EProduct { Nest, CutTag }

	/// <summary>Marks a workflow call-back</summary>
	[AttributeUsage (AttributeTargets.Method, AllowMultiple = true)]
	public class TCallbackAttribute (T id) : Attribute
	{
		public T ID => id;
	}
}

namespace PX.Data
{
	using Dradetor;

	public readonly record struct NPoint2 (int X, int Y);

	/// <summary>Local copies of stored files</summary>
	public static class Local
	{
		/// <summary>The part's CAD file, or "" when it is not on this machine</summary>
		public static string GetFile (Dradetor.Part part, string? dir, bool fetch) => part.CADFile.IsFile () ? part.CADFile : "";
	}
}

namespace PX.Common
{
	public enum P : short { Part = 1001 }
}

namespace PX.Toolkit
{
	public static class Extensions { }
}

namespace MetaCAMLib
{
	public interface IaMetaCAM { }
}
