using System.Windows;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

using Locking.API;

namespace Flux.API;

/// <summary>
/// Library static API.
/// </summary>
public static class Library
{
	#region Class methods

	/// <summary>
	/// Binding here guarantees that the resolver knows its resource namespace before any bundled
	/// type is needed.
	/// </summary>
	static Library()
	{
		Internal.ResBinder.Bind(typeof(Library));
	}

	/// <summary>
	/// Initializes Flux libraries.
	/// </summary>
	/// <param name="datapath">Flux data folder.</param>
	/// <param name="wadpath">Flux models folder.</param>
	/// <param name="mainWindow">Reference to the main window for GUI; can be NULL if headless.</param>
	public static void Init(string datapath, string wadpath, object? mainWindow)
	{
		// These variables carry the paths to later code, such as LockInit, which reads
		// FLUXSDK_DATA back.
		Environment.SetEnvironmentVariable("FLUXSDK_ACTIVE", "YES");

		Environment.SetEnvironmentVariable("FLUXSDK_DATA", datapath);
		Environment.SetEnvironmentVariable("FLUXSDK_WAD", wadpath);

		// The SDK flag makes DoInit require a valid permit before it starts the system.
		DoInit(ELib.SDK | ELib.MouseHook, mainWindow, datapath);
	}

	/// <summary>
	/// Register the SDK with a license.
	/// </summary>
	/// <param name="serial">Serial number, ex. S123-4567-89. Overrides any stored licenses.</param>
	/// <param name="user">User name (no default).</param>
	/// <param name="email">Email address (no default).</param>
	/// <returns>True on success.</returns>
	/// <exception cref="APIException">Set License Error Code when no license could be stored.</exception>
	public static bool RegisterLicense(string serial, string? user, string? email)
	{
		// All failures from registration arrive as an APIException with NoLicense.
		return DoRegisterLicense(serial, user, email);
	}

	private static bool DoRegisterLicense(string serial, string? user, string? email)
	{
		// Throws NullArgument when Init has not set a data path.
		var (Product, Src) = LockInit();

		Internal.AegisLockCB cb = new(Product, Src)
		{
			Serial = serial,
			UserName = user,
			Email = email
		};

		try
		{
			return cb.Register(true);
		}
		catch (Exception e)
		{
			throw new APIException(EResult.NoLicense, e);
		}
	}

	/// <summary>
	/// Register SDK using Locking UI Forms.
	/// </summary>
	/// <returns>True on success or license stored.</returns>
	/// <exception cref="APIException">Set License Error Code when no license could be stored.</exception>
	public static bool RegisterLicenseUI()
	{
		return DoRegisterLicenseUI();
	}

	/// <summary>
	/// Lock errors map to NoLicense; any other failure maps to InternalError.
	/// </summary>
	private static bool DoRegisterLicenseUI()
	{
		var (Product, Src) = LockInit();
		Internal.AegisLockCB cb = new(Product, Src);

		try
		{
			return cb.RegisterWithAegisUI();
		}
		catch (LockException e)
		{
			throw new APIException(EResult.NoLicense, e);
		}
		catch (Exception e)
		{
			throw new APIException(EResult.InternalError, e);
		}
	}

	/// <summary>
	/// Opens the lock session on &lt;data&gt;\System\Flux.lock and creates the folder when the file
	/// is absent.
	/// </summary>
	private static (Product, ILockSrc) LockInit()
	{
		string path = Environment.GetEnvironmentVariable("FLUXSDK_DATA")!;

		if (path.IsBlank())
			throw new APIException(EResult.NullArgument, new Exception("Missing Flux data path"));

		path = Path.Combine(path, "System");
		string file = Path.Combine(path, "Flux.lock");

		if (!File.Exists(file))
			Directory.CreateDirectory(path);

		var lockSrc = Lib.InitSession(new LockFile(file));
		Product product = new Product(500, "Flux");

		return (product, lockSrc);
	}

	/// <summary>
	/// Initialize Flux libraries. Prepare Flux system paths and IO operators.
	/// </summary>
	private static void DoInit(ELib flags, object? win, string? datapath)
	{
		// IsApi follows the SDK flag alone; IsFluxSDK below can still be cleared by the other
		// flags.
		FX.IsApi = (flags & ELib.SDK) != 0;

		// A default flavor is chosen only for hosts outside the app, tests and SDK, and only when
		// none is set already.
		if ((flags & (ELib.FluxApp | ELib.FluxTest)) == 0 && FX.IsApi == false &&
			 Environment.GetEnvironmentVariable("FLUXAPI_FLAVOR").IsBlank())
		{
			EFlavor eflavor = BA.DeveloperMC ? EFlavor.Unset : EFlavor.NoReverse;

			if (!datapath.IsBlank())
				Environment.SetEnvironmentVariable("FLUXSDK_DATA", datapath);

			Environment.SetEnvironmentVariable("FLUXAPI_FLAVOR", eflavor.ToString());
		}

		// These hooks let the core call back into the API layer for wrapping, printing and NC
		// generation.
		Hub.APIWrapper = DoAPIWrap;
		Hub.MCBtoTXT = MCBReader.Convert;
		Flux.BCellTech.EINWriter = EINWriter.GenerateEIN;
		Hub.APIAssembly = typeof(Library).Assembly;
		Hub.GetPrintable = GetPrintable;
		Hub.GenerateNC = GenerateNC;

		if ((flags & ELib.SDK) != 0)
			FX.IsFluxSDK = true;

		// One switch only
		if ((flags & (ELib.FluxApp | ELib.FluxTest | ELib.RightAngle | ELib.External |
			 ELib.Praxis)) != 0)
			FX.IsFluxSDK = false;

		// This check comes before Sys.Init, so an unlicensed SDK never starts the core system.
		if (FX.IsApi && !Permit.Valid)
			throw new APIException(EResult.NoLicense);

		Sys.Init(win as Window, flags, datapath);
	}

	/// <summary>
	/// Maps a post-processor name, matched case-insensitively, to its writer; an unknown name
	/// returns null.
	/// </summary>
	private static object GenerateNC(object part, string post)
	{
		// Saves the part as FX without a thumbnail, recording its source path in the metadata when
		// it has one.
		byte[] External(Part c)
		{
			if (c.Info.FileName != null)
				c.Info.Dict["SourceFXPath"] = c.Info.FileName;

			MemoryStream ms = new MemoryStream();
			c.SaveFX(ms, ESaveFX.NoThumbnail);
			return ms.ToArray();
		}

		Part part0 = new Part((Flux.Part) part);

		// Several names share one writer; cell5k and trumpfb23 both use BNCWriter.
		return (post.ToLowerInvariant()) switch
		{
			"accurpress" => new AccurpressWriter(part0).Generate(),
			"bystronic" => new Bystronic(part0).Generate(),
			"cell5k" => new BNCWriter(part0).Generate(),
			"cincinnati" => new CincinnatiWriter(part0).Generate(),
			"cybelec" => new CybelecWriter(part0).Generate(),
			"esa" => new ESAWriter(part0).Generate(),
			"jupidu" => new JupiduWriter(part0).Generate(),
			"komatsu" => new MCBWriter(part0).Generate(),
			"lvd" => new LVDWriter(part0).Generate(),
			"muratec" => new MuratecWriter(part0).Generate(),
			"safan" => new SafanWriter(part0).Generate(),
			"safanpbp" => new SafanPBPWriter(part0).Generate(),
			"trumpfb23" => new BNCWriter(part0).Generate(),
			"trumpfdlc" => new DLCWriter(part0).Generate(),
			"trumpfdld" => new ValdanoDLD(part0).Generate(),
			"delemdld" => new NonValdanoDLD(part0).Generate(),
			"gecco" => new GeccoWriter(part0).Generate(),
			"euromac" => new Euromac(part0).Generate(),
			"external" => External(part0),
			"lua" => new PlatformBendWriter(part0).Generate(),
			"bncx" => new BNCXWriter(part0).Generate(),
			_ => null!,
		};
	}

	/// <summary>
	/// Returns null for types that have no printable form.
	/// </summary>
	private static string? GetPrintable(object data, int decimals) => data switch
	{
		Size3 s3 => s3.ToS(decimals),
		Size2 s2 => s2.ToS(decimals),
		Margin2 m2 => m2.ToS(decimals),
		_ => null!
	};

	/// <summary>
	/// Replaces core objects with their API wrappers, recursing into dictionary values and adding a
	/// Sys entry.
	/// </summary>
	private static object DoAPIWrap(object src)
	{
		if (src is Dictionary<string, object> dic)
		{
			// Keys are copied first because the dictionary is written to while it is being walked.
			foreach (var n in dic.Keys.ToList())
				dic[n] = DoAPIWrap(dic[n]);
			dic["Sys"] = new Sys();

			return dic;
		}

		// Wrap main structures
		if (src is Flux.Part part)
			return new Part(part);

		if (src is Flux.TSOBatch tso)
			return new TSOBatch(tso);

		if (src is Type typ && typ.FullName == @"Flux.Part")
			return typeof(Part);

		// Advanced structures
		if (src is Flux.Layout lo)
			return new Layout(lo);

		if (src is Flux.NestJob nj)
			return new NestJob(nj);

		// Parameters and strings pass through
		return src;
	}

	/// <summary>
	/// Loads Part FX file's Metadata.
	/// </summary>
	/// <param name="filename">FX file.</param>
	/// <returns>Extended meta data in a JSON-like dictionary.</returns>
	/// <exception cref="APIException"></exception>
	public static object? LoadMetadata(string filename)
	{
		if (!FX.IsFilenameValid(filename, true))
			throw new APIException(EResult.BadFilename) { File = filename };

		if (!filename.IsFile())
			throw new APIException(EResult.FileNotFound) { File = filename };

		// The stream from BA.OpenRead is not disposed here.
		object? meta = LoadMetadata(BA.OpenRead(filename)!);

		if (meta == null)
			throw new APIException(EResult.InvalidFile) { File = filename };
		return meta;
	}

	/// <summary>
	/// Loads Part FX file's Metadata.
	///   Binary must be accessible; use ms.Seek() in the stream to override.
	/// </summary>
	/// <param name="stream">Any stream containing data.</param>
	/// <returns>Extended meta data in a JSON-like dictionary, or null on failure.</returns>
	public static object? LoadMetadata(Stream stream)
	{
		try
		{
			// Any read or parse exception becomes IOError; a null result is left to the caller.
			return AuCurl.Load(stream);
		}
		catch (Exception e)
		{
			// Wrapped IO error
			throw new APIException(EResult.IOError, e);
		}
	}

	#endregion
}
